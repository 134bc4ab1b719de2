/*
 * Extension helpers that get a Component's RectTransform and remap a float using two pairs of
 * range bounds.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ComponentExtensions
{
    public static RectTransform rectTransform(this Component cp)
    {
        return null;
    }

    public static float Remap(this float value, float from1, float to1, float from2, float to2)
    {
        return default(float);
    }
}
