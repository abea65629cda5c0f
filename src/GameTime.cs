/*
 * Serializable holder for the last time the game was played.
 */
using System;

[Serializable]
public class GameTime
{
    public DateTime LastPlayTime;
}
