/*
 * Shared Unity colors, held in public static fields that are not readonly, so any code can
 * reassign them.
 */
using UnityEngine;

public static class StaticColor
{
    static StaticColor()
    {
    }

    public static Color Color_1764E6;

    public static Color Color_343434;

    public static Color Color_FF6451;
}
