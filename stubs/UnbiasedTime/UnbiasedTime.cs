// Stand-in for UnbiasedTime (a cheat-proof device clock): the wall clock taken at program start plus the game time passed since (Host.Elapsed).
using System;
using UnityEngine;

public class UnbiasedTime
{
    private static readonly DateTime start = DateTime.Now;

    public static UnbiasedTime Instance { get; } = new UnbiasedTime();

    public DateTime Now()
    {
        return start.AddSeconds(Host.Elapsed);
    }
}
