/// <summary>
/// A new instance has every level and count at 0 and isUnlocked false. machineType holds the enum
/// value 0.
/// </summary>
public class MachineInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    /// <summary>
    /// A machine of the type at the position; a built one starts at level 1.
    /// </summary>
    public static MachineInfo GetDefault(eMachineType t, int p, bool unlocked = false)
    {
        return new MachineInfo { machineType = t, positionId = p, isUnlocked = unlocked, lv = unlocked ? 1 : 0 };
    }

    public MachineInfo()
    {
    }

    public int dataId;

    public eMachineType machineType;

    public int lv;

    public int speedLv;

    public int positionId;

    public int behindPropNum;

    public int frontPropNum;

    public bool isUnlocked;
}
