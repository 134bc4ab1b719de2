using MoreMountains.NiceVibrations;

public class VibrationUtils
{
    public static bool vibrate;

    public static void Init()
    {
    }

    /// <summary>
    /// The phone vibrates, or plays the haptic, only while the vibration setting is on.
    /// </summary>
    public static void Vibrate(float sec = 0f)
    {
        if (vibrate)
        {
            UnityEngine.Handheld.Vibrate();
        }
    }

    public static void Vibrate(HapticTypes type)
    {
        if (vibrate)
        {
            MMVibrationManager.Haptic(type);
        }
    }

    /// <summary>
    /// Runs once, before the first use of any static member, including the vibrate flag.
    /// </summary>
    static VibrationUtils()
    {
    }
}
