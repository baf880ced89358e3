/*
 * Shared static delegates for the game start, speed-up and finish events.
 */
using System;

public static class Events
{
    public static Action GameStarted;
    public static Action SpeedUp;
    public static Action<bool> GameFinished;
}
