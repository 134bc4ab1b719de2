/// <summary>
/// A new instance has every level and count at 0 and isUnlocked false. machineType holds the enum
/// value 0.
/// </summary>
public class MachineInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    public static MachineInfo GetDefault(eMachineType t, int p, bool unlocked = false)
    {
        return null;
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
