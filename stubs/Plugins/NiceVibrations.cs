// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations), not the library: the phone's
// vibration motor can't be had here, so a haptic only logs what it would play.
namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, RigidImpact, SoftImpact, None }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type)
        {
            UnityEngine.Debug.Log("Haptic " + type);
        }
    }
}
