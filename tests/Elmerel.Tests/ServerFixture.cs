/*
 * Starts a server process once for a test collection, waits until it answers, and kills it
 * afterward. The constructor picks a free loopback port, launches the server DLL through dotnet on
 * that port, and drains its output. It then publishes the base URL in an environment variable and
 * polls an endpoint until the call succeeds.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Elmerel.Tests
{
    /// <summary>
    /// Starts the replacement server (stubs/ElmerelServer) on a free 127.0.0.1 port and points
    /// APICall at it through ELMEREL_API_URL, once for every test of the collection.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        static int counter;
        readonly Process server;
        public string Url { get; }

        public ServerFixture()
        {
            // Binding to port 0 lets the OS choose a free port, and stopping the listener frees
            // that port for the server.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}/v1/";
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "ElmerelServer.dll"));
            start.ArgumentList.Add("--urls");
            start.ArgumentList.Add($"http://127.0.0.1:{port}");
            server = Process.Start(start);
            server.OutputDataReceived += (s, e) => { };
            // Both redirected streams are read asynchronously so that a full pipe buffer cannot
            // stall the child process.
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            Environment.SetEnvironmentVariable("ELMEREL_API_URL", Url);
            using var http = new HttpClient();
            for (var watch = Stopwatch.StartNew(); ; Thread.Sleep(100))
            {
                try
                {
                    http.PostAsync(Url + "about_us", new FormUrlEncodedContent(new Dictionary<string, string>())).Result.EnsureSuccessStatusCode();
                    return;
                }
                catch (Exception) when (watch.Elapsed < TimeSpan.FromSeconds(30) && !server.HasExited) { }
            }
        }

        /// <summary>A name no other test uses, for accounts that each test makes for itself.</summary>
        public static string Unique(string name) => name + Interlocked.Increment(ref counter) + "_" + Environment.ProcessId;

        public void Dispose()
        {
            // Passing true kills the whole process tree, and waiting ensures it has exited before
            // the port is released.
            server.Kill(true);
            server.WaitForExit();
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
