// The host program: launches the app, prints its screen, then reads commands from standard input.
using System;
using AndroidHost;

var host = new Host();
Console.Write(host.Launch(typeof(Elmerel.LoginActivity).Assembly));
Console.WriteLine(Host.Help);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Console.WriteLine("> " + line);
    Console.Write(host.Execute(line));
}
