using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A callback due once after m_duration seconds, counted down by Update with scaled or unscaled
/// time (m_unTimeScale).
/// </summary>
public class SupportTask {
    public SupportTask(Action cb, float duration, bool unTimeScale)
    {
        m_cb = cb;
        m_duration = duration;
        m_unTimeScale = unTimeScale;
    }

    public bool unscaleTime => m_unTimeScale;
    public bool done;

    public void Update(float dt)
    {
        m_duration -= dt;
        if (m_duration <= 0 && !done)
        {
            done = true;
            m_cb?.Invoke();
        }
    }

    /// <summary>
    /// m_cb stays null until it is assigned, so check it before invoking.
    /// </summary>
    public Action m_cb;
    public float m_duration;
    public bool m_unTimeScale;
}

public static class SupportTaskExtension
{
    public static void RemoveCb(this List<SupportTask> tasks, Action cb)
    {
        tasks.RemoveAll(task => task.m_cb == cb);
    }
}
