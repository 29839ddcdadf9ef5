// Stand-in Android device (console): one command a line on standard input, the screen after each.
using System;

string data = args.Length >= 2 && args[0] == "--data" ? args[1] : Environment.GetEnvironmentVariable("HOME");
var device = new Device.Interpreter(data);
Console.WriteLine(device.Execute("screen"));
string line;
while (!device.Ended && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    Console.WriteLine(device.Execute(line));
}
