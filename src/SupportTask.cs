using System;
using UnityEngine;

public class SupportTask {
    /// <summary>
    /// m_cb stays null until it is assigned, so check it before invoking.
    /// </summary>
    public Action m_cb;
    public float m_duration;
    public bool m_unTimeScale;
}
