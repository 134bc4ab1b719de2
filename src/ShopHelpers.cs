using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's pages, in the order of its tabs; the gift bags are the tab after the last.
/// </summary>
public enum ShopPageType
{
    VIP,
    MEMBER,
    COIN,
    COUPON,
    GEM
}

/// <summary>
/// The shop items the code names: their ShopItemData row ids.
/// </summary>
public enum ProductIdType
{
    BUY_GAME_COINS_1 = 1,
    BUY_COUPON = 10,
    BUY_COUPON4 = 14,
    BUY_COUPON6 = 16,
    BUY_GIFTBAG0 = 20,
    BUY_GIFTBAG7 = 27,
    BUY_GAME_COINS_1001 = 1001
}

/// <summary>
/// The shop's data: its items, one a ShopItemData row; the gifts bought, the gift a popup put out
/// and the pack recommended to the player.
/// </summary>
public class ShopDataMgr
{
    private static ShopDataMgr _instance;

    public static ShopDataMgr Instance
    {
        get { return _instance ?? (_instance = new ShopDataMgr()); }
    }

    public readonly List<ShopItemInfo> shopItems;

    public readonly Dictionary<int, int> HasBoughtGiftDic = new Dictionary<int, int>();

    public int popOutItemID;

    public PackageEcho RecommendedPackageEcho;

    private ShopDataMgr()
    {
        shopItems = Mgr.protoMgr.GetData().m_ShopItemData.ConvertAll(d => new ShopItemInfo(d));
    }

    /// <summary>
    /// The shop data come with the tables, which the start loads: they are there.
    /// </summary>
    public Task Arrived()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// The shop's answer for an item of that type and id: its info, handed to cb with param.
    /// </summary>
    public void GetShopItemInfo(ShopItemType type, int id, Action<ShopItemInfo, object> cb, object param)
    {
        ShopItemInfo info = shopItems.Find(e => e.ShopItemType == type && e.ShopId == id);
        if (info != null)
        {
            cb(info, param);
        }
    }

    /// <summary>
    /// Whether an ad gets the player something of the type here: an item of it that an ad pays
    /// for, of which the player has none yet.
    /// </summary>
    public bool IsShopAdReady(ShopItemType type)
    {
        return shopItems.Exists(e => e.ShopItemType == type && e.costType == ShopItemCostType.Ad && e.Props.Exists(p => PlayerDataHelper.GetItemNum(p.PropId) == 0));
    }
}

public static class ShopDataConvert
{
    /// <summary>
    /// The items of the page, from the start-th on.
    /// </summary>
    public static List<ShopItemInfo> ToProduct(int page, int start)
    {
        return ShopDataMgr.Instance.shopItems.FindAll(e => e.Page == page).Skip(start).ToList();
    }
}

/// <summary>
/// The game's in-app purchases go to the store (AppStore). Paid, the shop save keeps the product
/// as bought and onPaid runs; unpaid, nothing happens.
/// </summary>
public static class IAPData
{
    public static void BuyIAP(string productId, Action onPaid)
    {
        AppStore.Purchase(productId, paid =>
        {
            if (!paid)
            {
                return;
            }
            DataStatic.shop.shopInfo.BuyProduct = productId;
            DataStatic.shop.Save();
            ShopItemInfo item = ShopDataMgr.Instance.shopItems.Find(e => e.ProductId == productId);
            if (item != null)
            {
                ShopDataMgr.Instance.HasBoughtGiftDic.TryGetValue(item.ShopId, out int bought);
                ShopDataMgr.Instance.HasBoughtGiftDic[item.ShopId] = bought + 1;
            }
            onPaid?.Invoke();
        });
    }
}

/// <summary>
/// A row of tabs, one a TabItemData, made from its first child (the template) with the tab's text.
/// A tap selects a tab if it is ready; the tab chosen is CurIdx, and a choice is told
/// (Events.TabIndexChanged with a SelectEvent).
/// </summary>
public class UGUITabButton : MonoBehaviour
{
    public class SelectEvent
    {
        public int currentIdx;
    }

    public class TabItemData
    {
        public string desc;
        public Func<int, bool> onReadyCheck;
    }

    public int CurIdx;

    public readonly List<TabItemData> tabs = new List<TabItemData>();

    /// <summary>
    /// The tabs anew, with CurIdx chosen.
    /// </summary>
    public void UpdateTabList(List<TabItemData> list)
    {
        var template = transform.GetChild(0).gameObject;
        template.SetActive(false);
        for (int i = transform.childCount - 1; i > 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        tabs.Clear();
        tabs.AddRange(list);
        for (int i = 0; i < list.Count; i++)
        {
            var tab = Instantiate(template, transform);
            tab.SetActive(true);
            tab.GetComponentInChildren<Text>().text = list[i].desc;
            int idx = i;
            tab.GetComponent<Button>().onClick.AddListener(() => SetCurIndex(idx));
        }
        SetCurIndex(CurIdx);
    }

    public void SetCurIndex(int idx)
    {
        if (idx < 0 || idx >= tabs.Count || tabs[idx].onReadyCheck != null && !tabs[idx].onReadyCheck(idx))
        {
            return;
        }
        CurIdx = idx;
        AppEntry.Evt.FireEvent(Events.TabIndexChanged, new SelectEvent { currentIdx = idx });
    }
}

/// <summary>
/// The shop's list of pages.
/// </summary>
public class UGUIRootListAdapter : UGUIListAdapter
{
}

public enum GuideStatus
{
    NEW_20 = 20
}

/// <summary>
/// The advance bonus and the induce-buy offer of the game the shop came from: this game runs
/// neither, so none is active.
/// </summary>
public class PlayerAdvanceBonus
{
    private static readonly PlayerAdvanceBonus instance = new PlayerAdvanceBonus();

    public object BusterInduceBuyDataInfo;

    public static PlayerAdvanceBonus getInstance()
    {
        return instance;
    }

    public static bool CheckIsActicity()
    {
        return false;
    }
}

/// <summary>
/// The guide's pointer on the camera: what it points at, and how far off.
/// </summary>
public class SnapUtility : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;

    public void SetTarget(GameObject target, Vector3 offset)
    {
        this.target = target;
        this.offset = offset;
    }
}

/// <summary>
/// A shop item's row: the item's id and the row's object.
/// </summary>
public class FoundItem
{
    public int ItemId;
    public GameObject Item;
}

public static class GameObjectUtility
{
    /// <summary>
    /// The first row of the lists below root (inactive ones too when includeInactive) that shows
    /// the shop item of that id; null when none does.
    /// </summary>
    public static FoundItem FindFirstChild(Transform root, int id, int depth, bool includeInactive)
    {
        foreach (var list in root.GetComponentsInChildren<UGUIListAdapter>(includeInactive))
        {
            for (int i = 0; i < list.items.Count; i++)
            {
                if (list.datas[i] is ShopItemInfo info && info.ShopId == id)
                {
                    return new FoundItem { ItemId = id, Item = list.transform.GetChild(i + 1).gameObject };
                }
            }
        }
        return null;
    }
}

/// <summary>
/// The props by key: the item table's names ("Gem", "Money" ...). The preview's effect keys are
/// the game's the preview came from; no prop here carries them.
/// </summary>
public static class GamePropsManager
{
    public const string PROPS_COIN = "Money";
    public const string PROPS_WARPSCREEN_EFFECT = "WarpScreenEffect";
    public const string PROPS_FEVERMULTIPLIER_EFFECT = "FeverMultiplierEffect";
    public const string PROPS_CREDIT = "Credit";
    public const string PROPS_INDEX = "Index";

    /// <summary>
    /// The player's own prop named so, in any case, or one of it when the player holds none; null
    /// for a name the table lacks.
    /// </summary>
    public static PropInfo GetCurrentPropInfo(string key)
    {
        ItemData item = Mgr.protoMgr.GetData().m_ItemData.Find(d => string.Equals(d.Name, key, StringComparison.OrdinalIgnoreCase));
        return item == null ? null : BagManager.Instance.bagListCache.Find(p => p.PropId == item.Id) ?? PropInfo.GetNew((ePropId)item.Id, 1);
    }

    /// <summary>
    /// The prop at the level the preview showed, kept in the save: a prop the player holds is
    /// saved with the player.
    /// </summary>
    public static void UpdatePropInfo(PropInfo prop, int level)
    {
        prop.PropLvel = level;
        DataStatic.player.Save();
    }
}

/// <summary>
/// The gift bags show as rows, not as a banner.
/// </summary>
public class GiftbagManager
{
    public static readonly GiftbagManager Instance = new GiftbagManager();

    public bool IsBanner;
}

public static class Const
{
    public static class AssetDir
    {
        public const string PROP_DIR = "Props/";
    }
}

/// <summary>
/// The addressable assets of the game the rows came from. Here assets load from Resources: one
/// is at hand at once, and an object holds no handle to release.
/// </summary>
public static class AddressableManager
{
    public static void LoadAsset<T>(T asset, Action<T> cb)
    {
        cb(asset);
    }
}

public static class AddressableUtil
{
    public static void ReleaseInstantiateObj(GameObject go)
    {
    }
}

/// <summary>
/// The screens a pack can be recommended on.
/// </summary>
public enum GuiType
{
    NONE,
    GIFT_BAG
}

/// <summary>
/// A pack recommended to the player: the screen, the item, the title (a format for the discount)
/// and the discount (percent off).
/// </summary>
public class PackageEcho
{
    public GuiType recommendedType;
    public int recommendedItemId;
    public string recommendedTitle;
    public string recommendedDescription;
}

public static class TimeTool
{
    /// <summary>
    /// A discount to one decimal.
    /// </summary>
    public static decimal GetDecimalFormat(decimal d)
    {
        return Math.Round(d, 1);
    }
}

/// <summary>
/// The popups the start puts out one by one: the one showing, and what runs when the shop popup it
/// opened closes.
/// </summary>
public static class PopupWindowsControl
{
    public static int currentPopupId;
    public static Action CurrentPopupWindowsShopPanelCallBack;
}

/// <summary>
/// Whether the gift of each popup was bought. This game sells no month card, so there is no card
/// time to check.
/// </summary>
public static class ShopGiftbagHelper
{
    public static readonly Dictionary<int, bool> giftBuyFinished = new Dictionary<int, bool>();

    public static void SetGiftBuyFinishedItem(int popupId, bool finished)
    {
        giftBuyFinished[popupId] = finished;
    }

    public static void CheckMonthTime(int now)
    {
    }
}

public partial class GiftBagPopPanel
{
    /// <summary>
    /// The shop's answer for the popup's first item: its name, contents and price.
    /// </summary>
    private void OnShopItemInfo(ShopItemInfo info, object param)
    {
        m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr(info.Name);
        m_panel.ItemDesc1Txt.text = info.Content;
        m_panel.ItemDesc2Txt.text = info.cost + info.CostStr;
    }
}

/// <summary>
/// The card the props preview stages for the props after the first: the prop it holds (and
/// whether it was taken), the image it flies to and whether it flies; nothing flies here.
/// </summary>
public class PropsNode : MonoBehaviour
{
    public object[] SaveInfo = new object[0];
    public GameObject goTargetImage;
    public bool IsPlay;

    public void Init()
    {
        IsPlay = false;
    }
}

/// <summary>
/// The props preview's camera effects: nothing is drawn here, so a zoom ends at once.
/// </summary>
public class CameraManager
{
    public static readonly CameraManager Instance = new CameraManager();

    public bool postFx;

    public void PlaySlightZoomSoftOut(float delay, Action cb)
    {
        cb();
    }

    public void EnableOrDisEnablePostFx(bool on)
    {
        postFx = on;
    }

    public void ResetMainCamera()
    {
    }
}

/// <summary>
/// A prop icon's count.
/// </summary>
public class ItemStat : MonoBehaviour
{
    public Text ItemNum;
}

/// <summary>
/// A callback, handed its timer, each frame once its delay (real time) is over, until the timer is
/// removed.
/// </summary>
public class Timer
{
    private float _left;
    private readonly Action<object> _cb;

    public Timer(float delay, Action<object> cb, WaitForSecondsRealtime repeat)
    {
        _left = delay;
        _cb = cb;
    }

    public void Tick(float dt)
    {
        _left -= dt;
        if (_left <= 0)
        {
            _cb(this);
        }
    }
}

public class TimerManager
{
    public static readonly TimerManager Instance = new TimerManager();

    private readonly List<Timer> timers = new List<Timer>();

    public void AddTimerManager(Timer timer)
    {
        SupportBehavior.AddUpdateAction(Tick);
        timers.Add(timer);
    }

    public void DelTimerManager(object timer)
    {
        timers.Remove(timer as Timer);
    }

    /// <summary>
    /// The timers carry no id; no timer of the guide's (AppInfo) runs in this game.
    /// </summary>
    public bool CheckTimerById(int id)
    {
        return false;
    }

    private void Tick()
    {
        foreach (var timer in timers.ToArray())
        {
            timer.Tick(Time.unscaledDeltaTime);
        }
    }
}

public static class uGUIController
{
    /// <summary>
    /// Whether the panel's parts still move out: none is animated here.
    /// </summary>
    public static bool Close(GameObject mask, GameObject top, GameObject bottom, Component com)
    {
        return false;
    }
}

public static class UIType
{
    public enum AttributeClassify
    {
        MANAGER,
        WEAPON,
        WEAPONBULLET,
        WEAPONSKIN
    }
}

/// <summary>
/// What the props preview keeps of its effects: whether it is up, the effect shown last, and the
/// progress, money and stars it reports (the game it came from sent them to its server, which this
/// game has not).
/// </summary>
public class PropsPreviewData
{
    public bool IsUseOpenUI;
    public int DiscStat;
    public int Progress;
    public int Money;
    public int Star;

    public void SetDiscStat(int stat)
    {
        DiscStat = stat;
    }

    public void SetProgressToServer(int progress)
    {
        Progress = progress;
    }

    public void SetMoneyToServer(int money)
    {
        Money = money;
    }

    public void SetStarToServer(int star)
    {
        Star = star;
    }
}
