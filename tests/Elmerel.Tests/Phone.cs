using AndroidHost;
using Elmerel.Core;

namespace Elmerel.Tests
{
    /// <summary>
    /// The app on the Android stand-in, driven through the host program's commands as a user
    /// types them, with its saved login in a home folder of its own.
    /// </summary>
    public class Phone
    {
        readonly Host host = new Host();
        public string Home { get; } = Directory.CreateTempSubdirectory("elmerel").FullName;
        public string Screen { get; private set; }

        public Phone()
        {
            Environment.SetEnvironmentVariable("HOME", Home);
        }

        public string Start() => Screen = host.Launch(typeof(LoginActivity).Assembly);

        /// <summary>Carries out the commands in order and returns all that they printed.</summary>
        public string Do(params string[] commands) => string.Concat(commands.Select(c => Screen = host.Execute(c)));

        /// <summary>A new account on the server, logged in through the API; its password is "secret".</summary>
        public static async Task<Data> Account(bool welcomed = true)
        {
            string name = ServerFixture.Unique("fan");
            var api = new APICall();
            await api.SignUp(name + "@example.com", name, "secret");
            var login = (await api.login(name, "secret")).data;
            if (welcomed)
                await api.UpdateWelcome(login.User_id, login.Session_id);
            return login;
        }

        /// <summary>Logs in through the login screen.</summary>
        public string LogIn(Data account)
        {
            string name = account.Displayname;
            Start();
            if (Screen.Contains("== Splash")) Do("tap Login");
            return Do($"type txtUsername {name}", "type txtPasswordLogin secret", "tap btnLogin");
        }
    }
}
