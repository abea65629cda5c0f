/*
 * Events for a video that started, was watched, or failed. Each carries the placement string given
 * by the sender and is built through a static New factory.
 */
using UnityEngine;

public class EventVideoStarted : GameEvent
{
    /// <summary>
    /// The placement is stored as given, with no null check.
    /// </summary>
    public readonly string placement;

    public EventVideoStarted(string placement)
    {
        this.placement = placement;
    }

    public static EventVideoStarted New(string placement)
    {
        return new EventVideoStarted(placement);
    }
}

public class EventVideoWatched : GameEvent
{
    public readonly string placement;

    public EventVideoWatched(string placement)
    {
        this.placement = placement;
    }

    public static EventVideoWatched New(string placement)
    {
        return new EventVideoWatched(placement);
    }
}

public class EventVideoFailed : GameEvent
{
    public readonly string placement;

    public EventVideoFailed(string placement)
    {
        this.placement = placement;
    }

    public static EventVideoFailed New(string placement)
    {
        return new EventVideoFailed(placement);
    }
}
