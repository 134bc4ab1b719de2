/// <summary>
/// Saved state of one manager: its id, level, unused and used card counts, unlock and auto-order
/// flags, and a priority.
/// </summary>
public class ManagerInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    public static ManagerInfo GetNewManagerInfo(int id, int unusedCardNum = 1)
    {
        return null;
    }

    public ManagerInfo()
    {
    }

    public int id;

    public int lv;

    public int unusedCardNum;

    public int usedCardNum;

    public bool isAutoOrder;

    public bool isUnlocked;

    public int priority;
}
