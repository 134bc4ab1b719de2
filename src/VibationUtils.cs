/// <summary>
/// Static entry points for a light vibration and a heavy vibration, with no instance state.
/// </summary>
public class VibationUtils
{
    public static void VibrateLight()
    {
    }

    public static void VibrateHeavy()
    {
    }
}
