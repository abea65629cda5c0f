using System;
using System.Collections.Generic;

public abstract class GameEvent
{
}

public interface IEventListener
{
    void Subscribe();
    void Unsubscribe();
}

public class EventSystem
{
    public static readonly EventSystem Default = new EventSystem();

    private readonly Dictionary<Type, List<Delegate>> listeners = new Dictionary<Type, List<Delegate>>();
    private readonly List<GameEvent> queue = new List<GameEvent>();

    public void AddListener<T>(Action<T> listener) where T : GameEvent
    {
        if (!listeners.TryGetValue(typeof(T), out var list))
        {
            list = new List<Delegate>();
            listeners.Add(typeof(T), list);
        }

        list.Add(listener);
    }

    public void RemoveListener<T>(Action<T> listener) where T : GameEvent
    {
        if (listeners.TryGetValue(typeof(T), out var list))
        {
            list.Remove(listener);
        }
    }

    public void Queue(GameEvent gameEvent)
    {
        queue.Add(gameEvent);
    }

    public void Tick()
    {
        while (queue.Count > 0)
        {
            var gameEvent = queue[0];
            queue.RemoveAt(0);
            if (listeners.TryGetValue(gameEvent.GetType(), out var list))
            {
                foreach (var listener in list.ToArray())
                {
                    listener.DynamicInvoke(gameEvent);
                }
            }
        }
    }
}
