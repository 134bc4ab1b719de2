using UnityEngine;
using UnityEngine.UI;

public static class UIHelper
{
    /// <summary>
    /// Every canvas scaler at the path and below it matches width and height by the screen's
    /// shape, as S0 does for its pop-ups: half and half when the long side is more than 1.597
    /// times the short one, else height alone.
    /// </summary>
    public static void FixAllCanvasSize(string path)
    {
        var go = GameObject.Find(path);
        if (go == null)
        {
            return;
        }
        float screenMax = Mathf.Max(Screen.width, Screen.height);
        float screenMin = Mathf.Min(Screen.width, Screen.height);
        foreach (var scaler in go.GetComponentsInChildren<CanvasScaler>(true))
        {
            scaler.matchWidthOrHeight = screenMax / screenMin - 1 > 0.597f ? 0.5f : 1;
        }
    }
}
