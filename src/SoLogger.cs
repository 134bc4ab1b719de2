/*
 * Sends messages to Unity's console, either as they are, with a bracketed tag in front, or wrapped
 * in a rich-text color tag.
 */
using UnityEngine;

public static class SoLogger
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }

    /// <summary>
    /// A message of one kind, named by its tag.
    /// </summary>
    public static void Log(string msg, string tag)
    {
        Debug.Log("[" + tag + "] " + msg);
    }

    public static void Log(string msg, Color color)
    {
        // Each channel is scaled to 0–255 and written as two hex digits, and alpha is dropped. For
        // example, Color.red gives <color=#FF0000>.
        Debug.Log("<color=#" + ((int)(color.r * 255)).ToString("X2") + ((int)(color.g * 255)).ToString("X2") + ((int)(color.b * 255)).ToString("X2") + ">" + msg + "</color>");
    }

    public static void LogError(string msg, Object context)
    {
        Debug.LogError(msg, context);
    }
}
