using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using System.Numerics;
using UnityEngine;

[Serializable]
public class OrderInfo : BaseSaveInfo
{
    public int Value;
    public int orderId;
    public PropInfo TargetProp; //target prop , value is desc
    
    public List<PropInfo> RewardValueProps;    //reward prop info ,value is desc
    
    //every batch order need set
    public bool IsAutoOrder;
    public int CD;
    public bool IsDataInit;
    
    /// <summary>
    /// Orders default to automatic; UpdateInfo overwrites this flag on every call.
    /// </summary>
    public override void InitDefault()
    {
        IsAutoOrder = true;
    }

    public void UpdateInfo(int id,int value,PropInfo info,List<PropInfo> reward,bool IsAuto,int cd = 0)
    {
        orderId = id;
        IsAutoOrder = IsAuto;
        Value = value;
        // Clearing IsDataInit makes GetStage report None for the new order until the flag is set
        // again.
        IsDataInit = false;
        
        // The target and the reward list are stored by reference, so later changes to the caller's
        // objects show up here.
        TargetProp = info;
        RewardValueProps = reward;
        CD = cd;
    }

    public OrderStage GetStage()
    {
        if (IsDataInit)
            return OrderStage.Has;

        return OrderStage.None;
    }

    /// <summary>
    /// The order system's side of an order: its kind, state, props, time, stars, the manager it
    /// sells for, its wait, and what the order desk shows (progress, reward).
    /// </summary>
    public int OrderNum;
    public EOrderType OrderType;
    public EOrderObjType OrderObjType;
    public EOrderStatus OrderStatus;
    public int BaseStarNum;
    public int BassBouns;
    public AutoOrderInfo AutoOrderInfo;
    public List<OrderProp> Props = new List<OrderProp>();
    public int OrderTime;
    public int AddStarNum;
    public int WaitTime;
    public int Progress;
    public OrderActivityData OrderActivityData = new OrderActivityData();

    [Newtonsoft.Json.JsonIgnore]
    public OrderViewInfo OrderView = new OrderViewInfo();

    [Newtonsoft.Json.JsonIgnore]
    private AutoOrderExt autoOrderExt;

    /// <summary>
    /// A manager order's countdown: its manager's slot while it has one.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public AutoOrderExt AutoOrderExt
    {
        get
        {
            if (AutoOrderInfo == null)
            {
                return null;
            }
            AutoOrderExt ext;
            if (UserDataManager.Inst.GetData().AutoOrderDic.TryGetValue(AutoOrderInfo.ManagerId, out ext))
            {
                return ext;
            }
            return autoOrderExt ?? (autoOrderExt = new AutoOrderExt(AutoOrderInfo.ManagerId, (int)AutoOrderInfo.OrderWaitTimeGap));
        }
    }

    public OrderInfoExt Convert2OrderInfoExt()
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<OrderInfoExt>(Newtonsoft.Json.JsonConvert.SerializeObject(this));
    }

    public void SaveViewInfo()
    {
        UserDataManager.Inst.GetData().OrderViewInfoDict[orderId] = OrderView.Flags;
    }

    public void CopyViewInfo(OrderInfo other)
    {
        OrderView.Flags = other.OrderView.Flags;
    }

    public void ResetOrderId(int id)
    {
        orderId = id;
    }

    /// <summary>
    /// A manager order follows its slot: producing while the slot produces, done once it is.
    /// </summary>
    public void CleanAutoOrderByStatus(EProductStatus status)
    {
        if (status == EProductStatus.Completed)
        {
            OrderStatus = EOrderStatus.Completed;
        }
        else if (status == EProductStatus.InProduction)
        {
            OrderStatus = EOrderStatus.Producing;
        }
    }

    public void ClearWaitTime()
    {
        WaitTime = 0;
    }

    public void SetWaitTime(int value)
    {
        WaitTime = value;
    }
}

/// <summary>
/// The order desk's reward of an order (an ItemData id) and its strength.
/// </summary>
public class OrderActivityData
{
    public int Reward = (int)ePropId.Money;
    public int ActivityIntensityFactor = 1;
}

public class PanelItemInfo
{
    private string _iconUrl;
    public string ErrorText
    {
        get { return _errorText; }
    }

    public string IconUrl
    {
        get { return _iconUrl; }
    }

    public string Name
    {
        get { return _name; }
    }

    public DescInfo[] Descs
    {
        get { return _descs; }
    }

    public PanelItemOperationStage Stage
    {
        get { return _stage; }
    }

    public int Lv
    {
        get { return _lv; }
    }

    public BigInteger CostValue
    {
        get { return _costValue; }
    }

    public int ExtInt
    {
        get { return _extInt; }
    }
    
    private string _name;

    private DescInfo[] _descs;
    
    private PanelItemOperationStage _stage;

    private string _errorText;
    
    private BigInteger _costValue;

    private int _lv;

    private int _extInt;
    
    public Action ActionCB;

    public int IndexId;
    /// <summary>
    /// ExtInt keeps its earlier value; lv is -1 when the caller leaves it out.
    /// </summary>
    public void SetStage(PanelItemOperationStage stage, string errTxt, BigInteger costValue ,int lv = -1)
    {
        _stage = stage;
        _errorText = errTxt;
        _costValue = costValue;
        _lv = lv;
    }

    /// <summary>
    /// The error text, cost and level from an earlier call stay as they were.
    /// </summary>
    public void SetStage(PanelItemOperationStage stage, int extInt)
    {
        _stage = stage;
        _extInt = extInt;
    }
}

public class PanelItemMusterInfo
{
    public string Name
    {
        get { return _name; }
    }

    public PanelItemInfo[] ItemInfos
    {
        get { return _itemInfos; }
    }

    private string _name;
    
    private PanelItemInfo[] _itemInfos;
}

[Serializable]
public class PotatoFieldInfo : BaseSaveInfo
{
    public int id;

    public bool isUnlocked;
    public List<float> percent;
    public HarvesterInfo harvester;

    public override void InitDefault()
    {
    }

    public void SetPercent(int id, float p)
    {
        // Keys are list indexes. The rebuilt list keeps Count entries when id already exists, and
        // gains one entry when it does not, including for a negative id.
        Dictionary<int, float> _percentDict = new Dictionary<int, float>();
        if (percent != null && percent.Count > 0)
        {
            for (int i = 0; i < percent.Count; i++)
            {
                _percentDict.Add(i, percent[i]);
            }
        }

        if (_percentDict.ContainsKey(id))
            _percentDict[id] = p;
        else
            _percentDict.Add(id, p);

        if (percent == null)
            percent = new List<float>();
        else
            percent.Clear();

        foreach (var key in _percentDict.Keys)
        {
            percent.Add(_percentDict[key]);
        }
    }

    /// <summary>
    /// A null list, an empty list, or an id at or past Count all give 1.0f. A negative id passes
    /// the Count check and makes the indexer throw, so ids must be zero or above.
    /// </summary>
    public float GetPercent(int id)
    {
        if (percent != null && percent.Count > 0)
        {
            if (percent.Count > id)
                return percent[id];
        }

        return 1.0f;
    }

    public static PotatoFieldInfo GetDefault(int i, bool unlocked = false)
    {
        return new PotatoFieldInfo { id = i, isUnlocked = unlocked };
    }
}

[Serializable]
public class PropInfo : BaseSaveInfo
{
    public int PropId;
    public int PropNum;
    public string BigPropNum;
    public float Multiple;

    int _extNum; // not save

    [Newtonsoft.Json.JsonIgnore]
    public Sprite Icon; // not save

    /// <summary>
    /// A prop as a slot shows it: its id as the item type, its number, and whether its icon keeps
    /// its own size.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public int Type => PropId;

    [Newtonsoft.Json.JsonIgnore]
    public int Num => PropNum;

    [Newtonsoft.Json.JsonIgnore]
    public bool IsTargetedByScale; // not save

    /// <summary>
    /// A product as orders ask for it: made by a machine of that level in that time, shown and
    /// unlocked or not; its order chance grows 10 a level, worked out before each draw.
    /// </summary>
    public int GoodsIdPop => PropId;

    public int PropLvel;

    [Newtonsoft.Json.JsonIgnore]
    public float CurProductTime; // not save

    [Newtonsoft.Json.JsonIgnore]
    public bool IsVipRate; // not save

    [Newtonsoft.Json.JsonIgnore]
    public bool DisPlaySelect = true; // not save

    [Newtonsoft.Json.JsonIgnore]
    public bool IsLock; // not save

    [Newtonsoft.Json.JsonIgnore]
    public float OrderProb; // not save

    private int lastLv; // not save

    public void SaveLast()
    {
        lastLv = PropLvel;
    }

    public void ModifyCal()
    {
        OrderProb = 10f * lastLv;
    }

    /// <summary>
    /// A prop shown on a map (ZsgId) waiting for a helper: where it is and whether it is picked.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public int ZsgId; // not save

    [Newtonsoft.Json.JsonIgnore]
    public UnityEngine.Vector3 Position; // not save

    [Newtonsoft.Json.JsonIgnore]
    public STATUS_NODE Sta; // not save

    public STATUS_NODE GetStatus()
    {
        return Sta;
    }

    /// <summary>
    /// A picked prop goes where its helper goes.
    /// </summary>
    public void UpdateObj(Transform holder)
    {
        if (Sta == STATUS_NODE.PICKED)
        {
            Position = holder.position;
        }
    }

    /// <summary>
    /// The prop leaves the map.
    /// </summary>
    public void Destory()
    {
        Sta = STATUS_NODE.NONE;
        PropShowPool.I.ShowList.TryRemove(this);
    }

    /// <summary>
    /// A supermarket good: whether its shelf slot still shows a random kind, the time it has to
    /// produce and what it has put out, how long that takes, whether its shelf slot just grew and
    /// its time limit.
    /// </summary>
    public bool isRand;
    public int ProduceTime;
    public int outstockCount;
    public float OutStockTime;
    public bool isCapacity;
    public int LimitTime;

    public PropInfo()
    {
    }

    public PropInfo(ePropId id, int num, bool isRand)
    {
        PropId = (int)id;
        PropNum = num;
        this.isRand = isRand;
    }

    public PropInfo(ePropId id, int produceTime)
    {
        PropId = (int)id;
        ProduceTime = produceTime;
    }

    /// <summary>
    /// One more unit on its shelf slot, which shows it grew.
    /// </summary>
    public void AddInStockTime(int num)
    {
        PropNum += num;
        isCapacity = true;
    }

    /// <summary>
    /// Its production is over: nothing left to produce or put out.
    /// </summary>
    public void Clear()
    {
        ProduceTime = 0;
        outstockCount = 0;
        OutStockTime = 0;
    }


    private ItemData _itemData = null;

    public override void InitDefault()
    {
        BigPropNum = "0";
    }

    public static PropInfo GetNew(ePropId id, int num)
    {
        return new PropInfo(id, num, false);
    }

    public static PropInfo GetNew(ePropId id, BigInteger num)
    {
        return null;
    }

    public static PropInfo GetNew(ePropId id, int num, int extNum)
    {
        var info = GetNew(id, num);

        // A null from the two-argument overload is handed straight back with no extra number set.
        if (info == null)
        {
            return info;
        }
        else
        {
            info.SetExtNum(extNum);
        }


        return info;
    }

    public static PropInfo GetNew(string str)
    {
        return null;
    }

    public static PropInfo Copy(PropInfo p)
    {
        
        return null;
    }

    public ePropId GetPropId()
    {
        return (ePropId) PropId;
    }

    public void SetPropId(ePropId t)
    {
        PropId = (int) t;

        // Refreshes the cached item data so it matches the new id.
        _itemData = GetItemData();
    }

    public int RealNum()
    {
        return 1;
    }

    public BigInteger GetBigPropNum()
    {
        // An empty BigPropNum is filled from PropNum, so a save holding only PropNum still gets a
        // text count.
        if (string.IsNullOrEmpty(BigPropNum))
            BigPropNum = PropNum.ToString();
        
        return BigInteger.Zero;
    }

    public eMachineType GetProduceFontMachineId()
    {
        return default(eMachineType);
    }

    public void SetExtNum(int num)
    {
        _extNum = num;
    }

    public int GetExtNum()
    {
        return _extNum;
    }

    public string GetIconUrl()
    {
        return GetItemData()?.Icon;
    }

    public string GetBigIconUrl()
    {
        return GetItemData()?.BigIcon;
    }

    /// <summary>
    /// The props preview's view of the prop: its item's icons, type and name (its key), its level.
    /// A prop climbs the levels its row's ExtItem lists, each entry the count of the prop the
    /// next level takes: its bar fills with the count it holds toward that, full at its last.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public PropAddInfo addInfo => GetAddInfo();

    [Newtonsoft.Json.JsonIgnore]
    public string TypeName => GetItemData()?.Type.ToString();

    [Newtonsoft.Json.JsonIgnore]
    public string Key => GetItemData()?.Name;

    [Newtonsoft.Json.JsonIgnore]
    public int Level => PropLvel;

    [Newtonsoft.Json.JsonIgnore]
    public float Process => IsLvMax() ? 1f : (float)PropNum / NextLvNum();

    [Newtonsoft.Json.JsonIgnore]
    public int Id => PropId;

    public bool IsLvMax()
    {
        return PropLvel >= (GetItemData()?.ExtItem?.Length ?? 0);
    }

    public bool IsCan2Upgrade()
    {
        return !IsLvMax() && PropNum >= NextLvNum();
    }

    private int NextLvNum()
    {
        return int.Parse(GetItemData().ExtItem[PropLvel]);
    }

    public PropAddInfo GetAddInfo()
    {
        ItemData item = GetItemData();
        return new PropAddInfo { propIcon = item?.Icon, managerIcon = item?.BigIcon, levelIcon = item?.Icon, nameId = item?.Name };
    }

    public ItemData GetItemData()
    {
        
        // For an id not defined in ePropId the lookup is skipped and the earlier cached value is
        // returned, which may be null.
        if (Enum.IsDefined(typeof(ePropId), PropId))
            _itemData = Mgr.protoMgr.GetData().m_ItemData.Find(x => x.Id == PropId);

        return _itemData;
}
}

public class PropAddInfo
{
    public string propIcon;
    public string managerIcon;
    public string levelIcon;
    public string nameId;
}

[Serializable]
public class TransportTruckInfo : BaseSaveInfo
{
    public int id;
    
    public bool isUnlocked;

    public override void InitDefault()
    {
    }

    public static TransportTruckInfo GetDefault(bool unlocked = false)
    {
        return new TransportTruckInfo { isUnlocked = unlocked };
    }
}

[Serializable]
public class SupermarketInfo : BaseSaveInfo
{

    public override void InitDefault()
    {

    }
    
    public bool IsUnlocked;//firstly just unlock,then promote
    public string UnlockTimeStr;
    public int UnlockMaxTime;//10 min
    public int AccelTime;//min
    public int CurConstructionPoints;
    public ForkliftInfo forkliftInfo;
    public List<PropInfo> InStockProps;//then,you can sell all in store 

    public List<PropInfo> OrderProps;//orderfromws,providefromws 

    public List<PropInfo> CapacityProps;//order max num

    public string ProduceLastTime;

    public bool isInit;

    public int freeSlot;
    public int freeSlotToday;

    
    public string lastFreeSlotTime;
}

[Serializable]
public class WorkShopInfo : BaseSaveInfo
{
    public bool IsUnlocked;//firstly just unlock,then promote
    public string UnlockTimeStr;
    public int UnlockMaxTime;//10 min
    public int AccelTime;//min

    public string RefreshTime;
  
    public bool isInit;
    public List<WorkShopItemInfo> ShowWSItems;

    public List<WorkShopItemInfo> WSItems;

    /// <summary>
    /// The workshop model's unlock: how long it takes (TimeStr1), how many unlocks are done
    /// (UnlockTime), the new items, the first draw, and the stage.
    /// </summary>
    public string TimeStr1;
    public int UnlockTime;
    public List<int> ItemNews = new List<int>();
    public bool IsFirst = true;
    public int WshopStage;
    
    public override void InitDefault()
    {
    }
}

[Serializable]
public class WorkShopItemInfo : BaseSaveInfo
{
    public float Discount;
    
    public int Id;
    public string timeStr;//countdown

    public int Lv;

    /// <summary>
    /// From its config row: its group (0 unlock, 1 shown, 2 queued, 4 output), work seconds, draw
    /// and upgrade weights, colour, the output that shows its bonus and the coins a unit is worth.
    /// </summary>
    public int group;
    public int workTime;
    public int Refresh_Weight;
    public int Upgrade_Weight;
    public int Color;
    public float leastOutput;
    public float money;

    public static WorkShopItemInfo FromData(WorkShopItemData data)
    {
        return new WorkShopItemInfo
        {
            Id = data.Id, group = data.Group, workTime = data.WorkTime, Refresh_Weight = data.Probability,
            Upgrade_Weight = data.UpgradeWeight, Color = data.Color, leastOutput = data.LeastOutput, money = data.Money
        };
    }

    public object Clone()
    {
        return MemberwiseClone();
    }

    public override void InitDefault()
    {
           
    }
}
