// Stand-in for UnbiasedTime (a cheat-proof device clock). It goes on from where the last run with the same data folder left it
// (kept in deviceclock.txt there) plus the real time since, else from the wall clock; within a run it moves with the game's time (Host.Elapsed).
using System;
using System.IO;
using UnityEngine;

public class UnbiasedTime
{
    private static readonly string file = Path.Combine(Application.persistentDataPath, "deviceclock.txt");
    private static readonly DateTime start = Start();

    public static UnbiasedTime Instance { get; } = new UnbiasedTime();

    public DateTime Now()
    {
        var now = start.AddSeconds(Host.Elapsed);
        File.WriteAllText(file, now.Ticks + " " + DateTime.Now.Ticks);
        return now;
    }

    private static DateTime Start()
    {
        if (!File.Exists(file))
        {
            return DateTime.Now;
        }
        var ticks = Array.ConvertAll(File.ReadAllText(file).Split(' '), long.Parse);
        return new DateTime(ticks[0]) + (DateTime.Now - new DateTime(ticks[1]));
    }
}
