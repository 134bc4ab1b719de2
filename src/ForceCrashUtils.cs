/*
 * Deliberately crashes the player through Unity's Utils.ForceCrash with the chosen category.
 */
using UnityEngine.Diagnostics;

public class ForceCrashUtils
{
    public static void Crash(ForcedCrashCategory type)
    {
        Utils.ForceCrash(type);
    }
}
