using UnityEngine;

public static class SoLogger
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }
}
