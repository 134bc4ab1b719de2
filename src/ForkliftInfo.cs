/// <summary>
/// Saved state of one forklift: its id, level and unlock flag.
/// </summary>
public class ForkliftInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    /// <summary>
    /// Starts forklift i at level 1, locked unless unlocked is true.
    /// </summary>
    public static ForkliftInfo GetDefault(int i, bool unlocked = false)
    {
        return new ForkliftInfo { id = i, lv = 1, isUnlocked = unlocked };
    }

    public ForkliftInfo()
    {
    }

    public int id;

    public int lv;

    public bool isUnlocked;
}
