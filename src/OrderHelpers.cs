using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The order system's save: its timers, the manager slots, the orders (the current chapter's),
/// the counters and the new-order desk, the bag and the guide. It is PlayerInfo.userData.
/// </summary>
public class UserData
{
    public float OrderTime;
    public float OrderTimeTen;
    public int AcceptOrderTimeCD = 5;
    public Dictionary<int, AutoOrderExt> AutoOrderDic = new Dictionary<int, AutoOrderExt>();
    public int WarehouseLvl = 1;
    public int TimerDecreaseLv;
    public int VipProduceNum = 1;
    public int Curriculumlvl;
    public int MaxOrderId;
    public Dictionary<int, (bool, bool, bool)> OrderViewInfoDict = new Dictionary<int, (bool, bool, bool)>();
    public int TotalManualOrderNum = 3;
    public int RequestCount;
    public int GetCount;
    public EnumFullScreenGuideStep GuideStep = EnumFullScreenGuideStep.End;
    public NewOrder NewOrder = new NewOrder();
    public List<PropInfo> Bag = new List<PropInfo>();
    public GuideModel GuideFlag = new GuideModel();

    /// <summary>
    /// The red dots' save: while the guide runs, the screens from InstruTypeMin up to, not
    /// including, InstruTypeLimmit look at no dot; the guide's skips; the free ads allowed and
    /// taken, and the kelp and algae held, which the shop's dot counts.
    /// </summary>
    public eInspectRedPointType InstruTypeMin;
    public eInspectRedPointType InstruTypeLimmit;
    public int EventGuideSkip;
    public int AdvertisingSheetGetTimes;
    public int AdvertisingSheetGetCount;
    public int ChiliKelpCount;
    public int ChiliAlgaeCount;

    [JsonIgnore]
    private List<OrderInfo> orders = new List<OrderInfo>();

    /// <summary>
    /// The current chapter's orders; before any chapter, a list of their own.
    /// </summary>
    [JsonIgnore]
    public List<OrderInfo> AllOrders
    {
        get
        {
            ChapterInfo chapter = DataStatic.player.CurrentChapter();
            if (chapter == null)
            {
                return orders;
            }
            return chapter.currentOrders ?? (chapter.currentOrders = new List<OrderInfo>());
        }
        set
        {
            ChapterInfo chapter = DataStatic.player.CurrentChapter();
            if (chapter == null)
            {
                orders = value;
            }
            else
            {
                chapter.currentOrders = value;
            }
        }
    }
}

public class UserDataManager
{
    public static readonly UserDataManager Inst = new UserDataManager();

    public UserData GetData()
    {
        return DataStatic.player.playerInfo.userData;
    }
}

/// <summary>
/// The new-order desk: whether its run ended (1), runs (0) or was reset (-1), when it was last
/// refreshed, its wait (seconds), whether an order may be taken, and its reward (prop id, number).
/// </summary>
public class NewOrder
{
    public int IsEnd;
    public string RefreshTime = "0";
    public List<NewOrderData> OrderDatas = new List<NewOrderData>();
    public BigInteger Time;
    public bool CanOrder;
    public List<int> OrderReward = new List<int> { (int)ePropId.Gem, 1 };
}

/// <summary>
/// An order of the new-order desk's run, and whether it is over.
/// </summary>
public class NewOrderData
{
    public bool IsOver;
}

public class GuideReward
{
    public bool Receive;
    public int Num;
}

public enum EnumFullScreenGuideStep
{
    None,
    CountChest,
    End
}

/// <summary>
/// The full-screen guide: its step (saved) and whether it was visited. Its story scenes are not
/// part of the project, so a story ends at once.
/// </summary>
public class FullScreenGuideManager
{
    public static readonly FullScreenGuideManager Instance = new FullScreenGuideManager();

    public bool IsVisit;

    public EnumFullScreenGuideStep CurGuideStep
    {
        get { return UserDataManager.Inst.GetData().GuideStep; }
    }

    public void OpenMaWenSpur(Action cb)
    {
        cb();
    }

    /// <summary>
    /// The guide is unlocked once it has a step.
    /// </summary>
    public bool GetIsUnlockFullScreenGuide()
    {
        return CurGuideStep != EnumFullScreenGuideStep.None;
    }
}

public enum EOrderType
{
    Normal,
    Senior,
    Manager
}

public enum EOrderStatus
{
    Generate,
    Waiting,
    Inspect,
    Producing,
    Completed
}

public enum EOrderObjType
{
    Manual,
    Auto
}

public enum EProductStatus
{
    None,
    InProduction,
    Completed
}

public enum ESystemTabType
{
    Orders
}

public enum ESystems
{
    PropsUpgrade,
    Map
}

/// <summary>
/// A prop an order asks for: its id, number, level, production time and whether it is done.
/// </summary>
public class OrderProp
{
    public int PropId;
    public int Num;
    public int Lv;
    public float ProduceTime;
    public bool IsDone;

    public OrderProp()
    {
    }

    public OrderProp(int propId, int num, int lv, float produceTime, bool isDone)
    {
        PropId = propId;
        Num = num;
        Lv = lv;
        ProduceTime = produceTime;
        IsDone = isDone;
    }
}

/// <summary>
/// What a manager order sells: its manager and prop, its wait and its stages.
/// </summary>
public class AutoOrderInfo
{
    public float TimerCount;
    public float OrderWaitTimeGap;
    public int ManagerId;
    public int PropId;
    public int ShowStage;
    public int MaxSellCount;
}

/// <summary>
/// An order as the order system makes it: its props, time and added stars.
/// </summary>
public class OrderInfoExt : OrderInfo
{
    /// <summary>
    /// The first prop is the order's target, which the order truck loads.
    /// </summary>
    public void AddProp(OrderProp p)
    {
        Props.Add(p);
        if (TargetProp == null)
        {
            TargetProp = new PropInfo { PropId = p.PropId, PropNum = p.Num };
            Value = p.Num;
        }
    }

    /// <summary>
    /// The order's time lies between min and max, no longer than its props take; it then waits to
    /// be taken.
    /// </summary>
    public void SetOrderTime(int maxTime, int minTime, int maxTimeReal, int orderNum)
    {
        OrderTime = Mathf.Clamp(maxTimeReal, minTime, maxTime);
        OrderNum = orderNum;
        OrderStatus = EOrderStatus.Waiting;
    }

    public void SetOrderTime(int time)
    {
        OrderTime = time;
    }

    public void SetAddStartNum(int num)
    {
        AddStarNum = num;
    }
}

/// <summary>
/// What the order list shows of an order: its view flags and its rest production time.
/// </summary>
public class OrderViewInfo
{
    public (bool, bool, bool) Flags = (true, false, false);
    public float RestProduceTime;

    public void SetRestOrderProduceTime(float time)
    {
        RestProduceTime = time;
    }
}

/// <summary>
/// The order system's constants.
/// </summary>
public static class OSAStatic
{
    public const float Order_Interval = 60f;
    public const int Max_Auto_Order_Count = 5;
    public const int Order_Normal_MinTime = 30;
    public const int Order_Normal_MaxTime = 120;
    public const int MinAddStar_Normal = 1;
    public const int MaxAddStar_Normal = 5;
    public const float OrderTimeTempAddCD = 10f;
}

public static class GuideDataManager
{
    public const int orderGuideID = 10000;
}

public static class HaveOrderGuideObj
{
    public const int orderId = 1;
}

/// <summary>
/// The props in the current chapter's warehouse, and what making one takes (its machine's time a
/// case).
/// </summary>
public class GoodsManager
{
    public static readonly GoodsManager Inst = new GoodsManager();

    public int GetGoodNum(int propId)
    {
        return WareHouseData.Props().Where(p => p.PropId == propId).Sum(p => p.PropNum);
    }

    /// <summary>
    /// The machine row that makes the prop; null for a prop no machine makes.
    /// </summary>
    public static MachineData MachineOf(int propId)
    {
        return Mgr.protoMgr.GetData().m_MachineData.Find(d => d.OutPropType == propId);
    }

    public GoodsCFG GetGoodCFG(int propId)
    {
        MachineData row = MachineOf(propId);
        return new GoodsCFG { GoodsModel = new GoodsModel { ProduceTime = row == null ? 0 : (int)row.SecPerCase } };
    }
}

public class GoodsCFG
{
    public GoodsModel GoodsModel;
}

public class GoodsModel
{
    public int ProduceTime;
}

/// <summary>
/// The warehouse levels and the most each holds; loaded once the tables are.
/// </summary>
public class ResManager
{
    public static readonly ResManager Inst = new ResManager();

    public readonly Dictionary<int, WarehouseLvlModel> WarehouseLvlDic = new Dictionary<int, WarehouseLvlModel>
    {
        { 1, new WarehouseLvlModel { WarehouseLimit = 10, DiscountDescShow = "0%" } },
        { 2, new WarehouseLvlModel { WarehouseLimit = 20, DiscountDescShow = "5%" } },
        { 3, new WarehouseLvlModel { WarehouseLimit = 40, DiscountDescShow = "10%" } },
    };

    public bool LoadSuccess
    {
        get { return Mgr.protoMgr != null && Mgr.protoMgr.GetData() != null; }
    }
}

/// <summary>
/// A warehouse level: the most it holds and the discount it gives, as text.
/// </summary>
public class WarehouseLvlModel
{
    public int WarehouseLimit;
    public string DiscountDescShow;
}

/// <summary>
/// The map being played: the current chapter and its day.
/// </summary>
public class MapManager
{
    public static readonly MapManager Inst = new MapManager();

    public int GetChapter()
    {
        ChapterInfo chapter = DataStatic.player.CurrentChapter();
        return chapter == null ? 1 : chapter.id;
    }

    public int GetCurLevel()
    {
        return DataStatic.currentDay;
    }

    /// <summary>
    /// Whether the player can go on into the next chapter: one follows the current, and the
    /// current chapter's money pays its unlock.
    /// </summary>
    public bool GetEnterNextChapter()
    {
        ChapterInfo chapter = DataStatic.player.CurrentChapter();
        List<ChapterInfo> chapters = DataStatic.player.playerInfo.chapters;
        if (chapter == null || chapter == chapters[chapters.Count - 1])
        {
            return false;
        }
        ChapterInfo next = chapters[chapters.IndexOf(chapter) + 1];
        ChapterData data = Mgr.protoMgr.GetData().m_ChapterData.Find(d => d.Id == next.id);
        return chapter.GetMoney() >= BigInteger.Parse(data.UnlockCost);
    }

    /// <summary>
    /// The chapter whose reward the map gives next: the first whose reward is not taken; none
    /// (past every level) once all are.
    /// </summary>
    public int GetMapRewardLevel()
    {
        ChapterInfo chapter = DataStatic.player.playerInfo.chapters?.Find(c => !c.GetReward);
        return chapter == null ? int.MaxValue : chapter.id;
    }
}

/// <summary>
/// What the player upgrades: the managers by id, and the products that reach the warehouse, which
/// orders ask for.
/// </summary>
public class PropUpgradeManager
{
    public static readonly PropUpgradeManager Inst = new PropUpgradeManager();

    public Dictionary<int, ManagerModel> GetFullManagerDic()
    {
        return ManagerModel.Instance.GetManagerCardModels().ToDictionary(m => m.GetId());
    }

    /// <summary>
    /// The warehouse takes the cases of each line's newest built machine of the current chapter
    /// (one no built machine goes on from), and holds cases of the cut potatoes and later only.
    /// </summary>
    public List<PropInfo> GetCurUnLockProp()
    {
        List<MachineModel> built = MachineController.Inst().GetMachines(m => m.unlocked && m.data != null);
        return built.Where(m => !built.Exists(n => n.data.FrontMachineId == m.id) && m.data.OutPropType >= (int)ePropId.Cutted).Select(m => new PropInfo
        {
            PropId = m.data.OutPropType, PropNum = 1, PropLvel = m.info.lv, CurProductTime = m.duration / 1000f,
        }).ToList();
    }
}

/// <summary>
/// Unlocked systems: the map opens on the main screens that have it (MainPanel.MapCB), the props
/// upgrade once a manager is unlocked.
/// </summary>
public static class SystemsInfo
{
    public static bool IsUnlockSystem(ESystems system)
    {
        if (system == ESystems.Map)
        {
            return GameData.curPanelType == 1 || GameData.curPanelType == 2;
        }
        return ManagerModel.Instance.GetManagerCardModels().Exists(m => m.IsUnlocked());
    }
}

/// <summary>
/// The shop's unlocks that count for manager orders: the unlocked managers.
/// </summary>
public class ShopManager
{
    public static readonly ShopManager Inst = new ShopManager();

    public int GetShopNoAllGetCount()
    {
        return ManagerModel.Instance.GetManagerCardModels().Count(m => m.IsUnlocked());
    }
}

public class MapMouse
{
    public static readonly MapMouse Inst = new MapMouse();

    public bool isMouse;
}

/// <summary>
/// The props upgrade page and its gift offer.
/// </summary>
public class PropsUpgradeExitPage
{
    public static readonly PropsUpgradeExitPage Inst = new PropsUpgradeExitPage();

    public bool isOpen;

    public void OpenPairMouses()
    {
        isOpen = true;
    }

    public void ShowMouseGift(int num)
    {
        AppEntry.Evt.FireEvent(Events.RefreshGiftBagShow, num);
    }
}

/// <summary>
/// Where orders are accepted and completed: it posts the event with its values.
/// </summary>
public class OrderProcessingCenter
{
    public static readonly OrderProcessingCenter Inst = new OrderProcessingCenter();

    /// <summary>
    /// What a completion carries beside the order: the warehouse level.
    /// </summary>
    public List<object> CheckIfComplete()
    {
        return new List<object> { UserDataManager.Inst.GetData().WarehouseLvl };
    }

    public void PostEvent(Events e, bool deleteOnPut, params object[] param)
    {
        AppEntry.Evt.FireEvent(e, param);
    }
}

public class OrderProcessingManager
{
    public static readonly OrderProcessingManager Inst = new OrderProcessingManager();

    /// <summary>
    /// The order processing of num orders.
    /// </summary>
    public int InitData(int num)
    {
        return num;
    }
}

/// <summary>
/// The order desk's view of the save: the bag, the current chapter's warehouse, the new-order
/// desk, the orders and the guide.
/// </summary>
public class DataManager
{
    public static readonly DataManager Instance = new DataManager();

    public readonly PlayerData playerData = new PlayerData();

    /// <summary>
    /// What the props preview keeps of its effects.
    /// </summary>
    public readonly PropsPreviewData UserData = new PropsPreviewData();

    public void SavePlayerData()
    {
        DataStatic.player.Save();
    }
}

public class PlayerData
{
    public readonly BagData Bag = new BagData();

    public readonly WareHouseData WareHouse = new WareHouseData();

    public NewOrder NewOrder => UserDataManager.Inst.GetData().NewOrder;

    public List<OrderInfo> ManualOrders => UserDataManager.Inst.GetData().AllOrders;

    public GuideModel GuideFlag => UserDataManager.Inst.GetData().GuideFlag;
}

public class BagData
{
    public int Num => BagManager.Instance.bagListCache.Count;
}

/// <summary>
/// The current chapter's warehouse props.
/// </summary>
public class WareHouseData
{
    public int Level => UserDataManager.Inst.GetData().WarehouseLvl;

    public List<PropInfo> PropNums => Props();

    public static List<PropInfo> Props()
    {
        ChapterInfo chapter = DataStatic.player.CurrentChapter();
        if (chapter == null)
        {
            return new List<PropInfo>();
        }
        return chapter.propsInWarehouse ?? (chapter.propsInWarehouse = new List<PropInfo>());
    }

    public BigInteger GetAllPropNum()
    {
        return Props().Sum(p => p.PropNum);
    }

    public bool IsEnoughByPropId(int propId)
    {
        return Props().Exists(p => p.PropId == propId && p.PropNum > 0);
    }
}

/// <summary>
/// The props the player holds beside the warehouse (the save's bag).
/// </summary>
public class BagManager
{
    public static readonly BagManager Instance = new BagManager();

    public List<PropInfo> bagListCache => UserDataManager.Inst.GetData().Bag;

    public static int GetBagSingleNum(int propId)
    {
        return Instance.bagListCache.Where(p => p.PropId == propId).Sum(p => p.PropNum);
    }
}

public static class InfosPanel
{
    /// <summary>
    /// The screens showing the player's resources refresh.
    /// </summary>
    public static void UpdatePlayerInfo(PlayerData data)
    {
        AppEntry.Evt.FireEvent(Events.OnCurrencyChange, BigInteger.Zero, ePropId.Money);
    }
}

/// <summary>
/// Times as seconds since 1970 (UTC).
/// </summary>
public static class DataTools
{
    public static long time => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    public static long StrToLong(string s)
    {
        long v;
        return long.TryParse(s, out v) ? v : 0;
    }

    public static double GetTime(double seconds)
    {
        return Math.Max(0, seconds);
    }
}

/// <summary>
/// The order desk's tables: an order's reward is its ItemData prop, as many as the order's props
/// earn, a prop's price is what its machine earns a case, and the desk's constants.
/// </summary>
public class SDataManager
{
    public static readonly SDataManager Instance = new SDataManager();

    public readonly OrderGlobalData globalData = new OrderGlobalData();

    /// <summary>
    /// The reward of the order: the prop its OrderActivityData names, as many as the props it asks
    /// for earn at their machine's price.
    /// </summary>
    public PropInfo GetRewardById(OrderInfo order)
    {
        return PropInfo.GetNew((ePropId)order.OrderActivityData.Reward, (int)(order.Value * GetGold(order.TargetProp.PropId)));
    }

    /// <summary>
    /// The props the order's rows ask for, each with its number and level.
    /// </summary>
    public List<PropInfo> GetPropLvByRewardID(OrderInfo order)
    {
        return order.Props.Select(p => new PropInfo { PropId = p.PropId, PropNum = p.Num, PropLvel = p.Lv }).ToList();
    }

    public int GetActivityIntensityNum(int factor)
    {
        return factor;
    }

    public float GetGold(int propId)
    {
        MachineData row = GoodsManager.MachineOf(propId);
        return row == null ? 0f : row.Income;
    }

    public WarehouseLvlModel GetWareHouseLevelBy(int level)
    {
        WarehouseLvlModel lv;
        return ResManager.Inst.WarehouseLvlDic.TryGetValue(level, out lv) ? lv : null;
    }
}

public class OrderGlobalData
{
    public OrderRewardData OrderReward = new OrderRewardData();
    public ItemOrderShowCd ItemOrderShowCd = new ItemOrderShowCd();
    public int ItemOrderCd = 100;
    public int OrderAutoLimit = 3;

    /// <summary>
    /// What an ad pays on the order's screen: the order's reward, in gems when it is gems, else in
    /// coins.
    /// </summary>
    public Reward AdsReward(OrderInfo order)
    {
        PropInfo reward = SDataManager.Instance.GetRewardById(order);
        return new Reward { type = reward.PropId == (int)ePropId.Gem ? eRewardType.gem : eRewardType.coin, num = reward.PropNum };
    }
}

public class OrderRewardData
{
    public float FloatingPrice = 0.1f;
}

/// <summary>
/// The share (percent) of the new-order wait left after a speed-up.
/// </summary>
public class ItemOrderShowCd
{
    public int SPEED = 50;

    public static implicit operator int(ItemOrderShowCd cd)
    {
        return cd.SPEED;
    }
}

/// <summary>
/// Grants rewards: each goes to the reward flow, then the callback runs.
/// </summary>
public class DataOperation
{
    public static readonly DataOperation Instance = new DataOperation();

    public void GetSingleReward(List<Reward> rewards, UnityEngine.Vector3 pos, Action cb, RewardEnum from)
    {
        foreach (Reward r in rewards)
        {
            AppEntry.Evt.FireEvent(Events.CreateRewards, r);
        }
        cb?.Invoke();
    }
}

public class RewardEnum
{
    public ItemOperationEnum life;
    public ItemOperationEnum selfReward;
}

public enum ItemOperationEnum
{
    OrderView,
    AdvertisementRewardDeBai
}

/// <summary>
/// The guide's steps; none is active.
/// </summary>
public static class SGuideCfg
{
    public static bool m_active;

    public static List<GuideStepCfg> msg = new List<GuideStepCfg>();
}

public class GuideStepCfg
{
    public int PreStepsId;
    public int Id;
}

/// <summary>
/// A prop shot from the screen to the counter: the coin fly.
/// </summary>
public class AnimManager
{
    public static readonly AnimManager Instance = new AnimManager();

    public void PlayItemShootAnim(UnityEngine.Vector3 pos, int propId, Action onStart, Action onEnd)
    {
        AppEntry.Evt.FireEvent(Events.CreateCoinAddToNumFly, propId, 1);
    }
}

public static class SpriteLibrary
{
    /// <summary>
    /// The object's image shows the library's sprite of that id.
    /// </summary>
    public static void UseSpriteLibraryToLoadSprite(GameObject go, string library, int id)
    {
        Image img = go == null ? null : go.GetComponentInChildren<Image>();
        if (img != null)
        {
            img.sprite = Resources.Load<Sprite>(library + "/" + id);
        }
    }
}

public static class ButtonExtensions
{
    public static void OnClickAdd(this Button btn, Action cb)
    {
        btn.onClick.AddListener(() => cb());
    }

    /// <summary>
    /// The button shows after delay seconds.
    /// </summary>
    public static void Show(this Button btn, float delay)
    {
        DG.Tweening.DOVirtual.DelayedCall(delay, () => btn.gameObject.SetActive(true));
    }
}
