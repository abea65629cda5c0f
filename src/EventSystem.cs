using System;
using System.Collections.Generic;
using UnityEngine;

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

    private readonly Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>> listeners =
        new Dictionary<Type, List<KeyValuePair<Delegate, Action<GameEvent>>>>();
    private readonly List<GameEvent> queue = new List<GameEvent>();

    public void AddListener<T>(Action<T> listener) where T : GameEvent
    {
        if (!listeners.TryGetValue(typeof(T), out var list))
        {
            list = new List<KeyValuePair<Delegate, Action<GameEvent>>>();
            listeners.Add(typeof(T), list);
        }

        list.Add(new KeyValuePair<Delegate, Action<GameEvent>>(listener, e => listener((T)e)));
    }

    public void RemoveListener<T>(Action<T> listener) where T : GameEvent
    {
        if (listeners.TryGetValue(typeof(T), out var list))
        {
            var index = list.FindIndex(x => x.Key.Equals(listener));
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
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
            if (!listeners.TryGetValue(gameEvent.GetType(), out var list))
            {
                continue;
            }

            foreach (var listener in list.ToArray())
            {
                try
                {
                    listener.Value(gameEvent);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
        }
    }
}
