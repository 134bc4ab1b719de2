/// <summary>
/// The screen whose red dots are looked at: the manager, order or shop screen while it is open,
/// else all of them.
/// </summary>
public class PopLvlManager
{
    public static readonly PopLvlManager Inst = new PopLvlManager();

    public eInspectRedPointType Get_PopLvl()
    {
        if (Mgr.uiMgr.Get<ManagerPanel>() != null)
        {
            return eInspectRedPointType.Manager;
        }
        if (Mgr.uiMgr.Get<OrderPanel>() != null)
        {
            return eInspectRedPointType.Order;
        }
        if (Mgr.uiMgr.Get<ShopPanel>() != null)
        {
            return eInspectRedPointType.Shop;
        }
        return eInspectRedPointType.All;
    }
}

/// <summary>
/// The job's red dot: shown once the map has a reward for the player.
/// </summary>
public class Job
{
    public static readonly Job instance = new Job();

    public bool redPoint;

    public void ShowRedPoint()
    {
        redPoint = true;
    }
}

/// <summary>
/// Whether the line has produced anything: the current chapter's warehouse holds a prop.
/// </summary>
public class EatheringStageIntroPopMgr
{
    public static readonly EatheringStageIntroPopMgr Inst = new EatheringStageIntroPopMgr();

    public bool CheckHasProduce()
    {
        return WareHouseData.Props().Exists(p => p.PropNum > 0);
    }
}
