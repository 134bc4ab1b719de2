using System;
using System.Collections.Generic;

/// <summary>
/// Per-frame listeners for code that is not a MonoBehaviour. The start object calls them from its
/// Update.
/// </summary>
public static class PririToMgrProxy
{
    private static readonly List<Action> updateListeners = new List<Action>();

    public static void AddUpdateListener(Action listener)
    {
        updateListeners.Add(listener);
    }

    public static void RemoveUpdateListener(Action listener)
    {
        updateListeners.Remove(listener);
    }

    public static void Update()
    {
        foreach (var listener in updateListeners.ToArray())
        {
            listener();
        }
    }
}
