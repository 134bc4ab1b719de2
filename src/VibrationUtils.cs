using MoreMountains.NiceVibrations;

public class VibrationUtils
{
    public static bool vibrate;

    public static void Init()
    {
    }

    public static void Vibrate(float sec = 0f)
    {
    }

    public static void Vibrate(HapticTypes type)
    {
    }

    /// <summary>
    /// Runs once, before the first use of any static member, including the vibrate flag.
    /// </summary>
    static VibrationUtils()
    {
    }
}
