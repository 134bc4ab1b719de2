using UnityEngine;

public static class DeviceUtil
{
    /// <summary>
    /// Width over height, e.g. 1.78 for 16:9.
    /// </summary>
    public static float screenAspect
    {
        get { return (float)Screen.width / Screen.height; }
    }
}
