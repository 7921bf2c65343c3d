/*
 * Stand-in for the phone's screen and touch: launches the app's main launcher activity on the
 * device stand-in, with its data (preferences) in the folder given (by default .device), prints the
 * screen and the device log, and reads commands:
 *   show | tap ID | set ID VALUE | answer BUTTON TEXT | back | wait SECONDS | quit
 */
using System;
using System.Threading;
using Android;

var dataDir = args.Length > 0 ? args[0] : ".device";
Device.Launch("CelebGame.Droid", dataDir);
Console.Write(Device.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var argument = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words[0])
        {
            case "show": break;
            case "tap": Device.Tap(argument); break;
            case "set": Device.SetProgress(argument.Split(' ')[0], int.Parse(argument.Split(' ')[1])); break;
            case "answer": Device.Answer(argument); break;
            case "back": Device.Back(); break;
            case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(argument))); Device.Settle(); break;
            case "quit": return;
            default: Console.WriteLine("commands: show | tap ID | set ID VALUE | answer BUTTON TEXT | back | wait SECONDS | quit"); continue;
        }
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
    Console.Write(Device.Screen());
}
