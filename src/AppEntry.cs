using System;
using System.Collections.Generic;

/// <summary>
/// The game's event bus, keyed by Events.
/// </summary>
public static class AppEntry
{
    public static readonly EventBus Evt = new EventBus();
}

/// <summary>
/// The handlers of each event. FireEvent calls every handler of the event with its arguments.
/// </summary>
public class EventBus
{
    private readonly Dictionary<Events, List<Action<object[]>>> handlers = new Dictionary<Events, List<Action<object[]>>>();
    private readonly Dictionary<(Events, Action), Action<object[]>> plainHandlers = new Dictionary<(Events, Action), Action<object[]>>();

    /// <summary>
    /// A handler that takes no arguments.
    /// </summary>
    public void AddListener(Events e, Action handler)
    {
        Action<object[]> wrapped = args => handler();
        plainHandlers[(e, handler)] = wrapped;
        AddListener(e, wrapped);
    }

    public void RemoveListener(Events e, Action handler)
    {
        Action<object[]> wrapped;
        if (plainHandlers.Remove((e, handler), out wrapped))
        {
            RemoveListener(e, wrapped);
        }
    }

    public void AddListener(Events e, Action<object[]> handler)
    {
        List<Action<object[]>> list;
        if (!handlers.TryGetValue(e, out list))
        {
            handlers[e] = list = new List<Action<object[]>>();
        }
        list.Add(handler);
    }

    public void RemoveListener(Events e, Action<object[]> handler)
    {
        List<Action<object[]>> list;
        if (handlers.TryGetValue(e, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// Every handler of the event goes.
    /// </summary>
    public void RemoveAllListeners(Events e)
    {
        handlers.Remove(e);
    }

    public void FireEvent(Events e, params object[] args)
    {
        List<Action<object[]>> list;
        if (!handlers.TryGetValue(e, out list))
        {
            return;
        }
        foreach (var handler in list.ToArray())
        {
            handler(args);
        }
    }
}
