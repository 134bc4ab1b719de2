/*
 * Serializable MonoBehaviour with a show flag and a corner preset applied through ApplyPreset.
 */
using System;
using UnityEngine;

[Serializable]
public class ETCArea : MonoBehaviour
{
    public bool show;

    public void Awake()
    {
    }

    public void ApplyPreset(AreaPreset preset)
    {
    }

    public enum AreaPreset
    {
        /// <summary>
        /// Choose is listed first, so it is the enum's zero value.
        /// </summary>
        Choose,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
