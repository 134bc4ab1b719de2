using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the main screen shows of the player: the chapter's money, the gift pack's refresh time and
/// countdown, and the order stage on show.
/// </summary>
public class MainModel
{
    public BigInteger gold
    {
        get
        {
            ChapterInfo chapter = DataStatic.player.CurrentChapter();
            return chapter == null ? BigInteger.Zero : chapter.GetMoney();
        }
    }

    public float giftPackRefreshTime;

    public int giftPackTimeNum;

    public OrderInfo curStageInfo;
}

/// <summary>
/// Repeating timers on the frame loop: a scheduled callback runs every interval seconds until it
/// is unscheduled.
/// </summary>
public class TimeScheduler
{
    public static readonly TimeScheduler Ins = new TimeScheduler();

    private class Entry
    {
        public Delegate cb;
        public float interval;
        public float left;
    }

    private readonly List<Entry> entries = new List<Entry>();

    private TimeScheduler()
    {
        PririToMgrProxy.AddUpdateListener(Update);
    }

    public void Schedule(Action cb, float interval) => Add(cb, interval);
    public void Schedule(Action<object> cb, float interval) => Add(cb, interval);
    public void Schedule(Action<object[]> cb, float interval) => Add(cb, interval);
    public void UnSchedule(Action cb) => entries.RemoveAll(e => Equals(e.cb, cb));
    public void UnSchedule(Action<object> cb) => entries.RemoveAll(e => Equals(e.cb, cb));
    public void UnSchedule(Action<object[]> cb) => entries.RemoveAll(e => Equals(e.cb, cb));

    private void Add(Delegate cb, float interval)
    {
        entries.Add(new Entry { cb = cb, interval = interval, left = interval });
    }

    private void Update()
    {
        foreach (Entry e in entries.ToArray())
        {
            e.left -= Time.deltaTime;
            if (e.left > 0f || !entries.Contains(e))
            {
                continue;
            }
            e.left += e.interval;
            if (e.cb is Action a) a();
            else if (e.cb is Action<object> o) o(null);
            else ((Action<object[]>)e.cb)(null);
        }
    }
}

/// <summary>
/// Times of day ("HH:mm:ss") as seconds since midnight.
/// </summary>
public static class BeginTime
{
    public static int Time2Second(string time)
    {
        TimeSpan t;
        return TimeSpan.TryParse(time, out t) ? (int)t.TotalSeconds : 0;
    }
}

/// <summary>
/// The player's buffs: a buff that starts announces its kind.
/// </summary>
public class BuffMgr
{
    public static readonly BuffMgr Ins = new BuffMgr();

    public List<BuffInfo> GetBuffInfo()
    {
        return DataStatic.player.playerInfo.buffs ?? new List<BuffInfo>();
    }

    public void BuffStart(BuffInfo buff)
    {
        if (buff.GetBuffType() == BuffType.Accel)
        {
            AppEntry.Evt.FireEvent(Events.OnAccelBuffBegin, buff);
        }
        else if (buff.GetBuffType() == BuffType.Double)
        {
            AppEntry.Evt.FireEvent(Events.OnDoubleCoinBuffBegin, buff);
        }
    }
}

/// <summary>
/// The bubbles over the main screen and the order stage they show.
/// </summary>
public class BubbleMgr
{
    public static readonly BubbleMgr Ins = new BubbleMgr();

    public readonly List<GameObject> bubbles = new List<GameObject>();

    public int stage;

    public void Add(GameObject bubble)
    {
        bubbles.Add(bubble);
    }

    public void DestoryAll()
    {
        bubbles.ForEach(UnityEngine.Object.Destroy);
        bubbles.Clear();
    }

    public void UpdateStageBubble(int value)
    {
        stage = value;
    }
}

public enum RedDotType
{
    WSItemPotatoCanCreat,
    WSItemCom
}

/// <summary>
/// The red dots: a value for each kind, and the index it belongs to.
/// </summary>
public static class RedDotSys
{
    public static readonly Dictionary<RedDotType, (int value, int index)> values = new Dictionary<RedDotType, (int, int)>();

    public static void SetRedDotValue(RedDotType type, int value, int index = 0)
    {
        values[type] = (value, index);
    }
}

/// <summary>
/// Every store of the game: the player's statistics, the game, the workshop items and the orders.
/// </summary>
public class LocalStorageLoader
{
    public static readonly LocalStorageLoader Ins = new LocalStorageLoader();

    public void SaveUserStatisticalData()
    {
        DataStatic.playerRecord.Save();
    }

    public void SaveGameData()
    {
        DataStatic.player.Save();
    }

    public void LocalSaveWSItemData()
    {
        CPlayerPrefs.Save();
    }

    public void SaveOrderData()
    {
        AppEntry.Evt.FireEvent(Events.SaveOrder);
        DataStatic.player.Save();
    }
}

/// <summary>
/// A pooled icon that flies from its parent's place to a target.
/// </summary>
public class ActionGo
{
    public GameObject go;
    public GameObject parentGo;
    public GameObject targetGo;

    public bool Active
    {
        get { return go.activeSelf; }
        set { go.SetActive(value); }
    }
}

/// <summary>
/// The pool of the main screen's icons, by view name.
/// </summary>
public static class PoolMgr
{
    public static readonly GoPool Get = new GoPool();
}

public class GoPool
{
    private readonly Dictionary<string, List<ActionGo>> pool = new Dictionary<string, List<ActionGo>>();

    /// <summary>
    /// An icon of the view that has hidden is used again; a new one is made while all show.
    /// </summary>
    public ActionGo Get(string name)
    {
        List<ActionGo> gos;
        if (!pool.TryGetValue(name, out gos))
        {
            pool[name] = gos = new List<ActionGo>();
        }
        gos.RemoveAll(a => a.go == null);
        ActionGo got = gos.Find(a => !a.Active);
        if (got == null)
        {
            got = new ActionGo { go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name)) };
            gos.Add(got);
        }
        return got;
    }
}

public class UIUtils
{
    public static readonly UIUtils Instance = new UIUtils();

    /// <summary>
    /// The money shows in the Text under t.
    /// </summary>
    public void CreatMoneyChange(BigInteger gold, Transform t, Material material)
    {
        t.GetComponentInChildren<Text>().text = gold.ToString();
    }

    /// <summary>
    /// The icon shows at its target and hides after a second.
    /// </summary>
    public void ShowOnceActionGoAndHide(ActionGo a)
    {
        a.go.transform.SetParent(a.parentGo.transform, false);
        a.go.transform.position = a.targetGo.transform.position;
        DOVirtual.DelayedCall(1f, () => a.Active = false);
    }

    /// <summary>
    /// The icon flies to its target in half a second and hides there.
    /// </summary>
    public void MoveOnceActionGoAndHide(ActionGo a)
    {
        a.go.transform.SetParent(a.parentGo.transform, false);
        a.go.transform.DOMove(a.targetGo.transform.position, 0.5f).OnComplete(() => a.Active = false);
    }

    public GameObject CreateUIGo(string name, Transform parent)
    {
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name), parent);
    }

    /// <summary>
    /// Waits in the frame loop until the condition holds, then delaySecond more.
    /// </summary>
    public static async Task ReturnAsyncCommonOperateWithAwaitTaskToWait(WaitUntil until, float delaySecond)
    {
        while (until.keepWaiting)
        {
            await Task.Yield();
        }
        float end = Time.time + delaySecond;
        while (Time.time < end)
        {
            await Task.Yield();
        }
    }
}

public static class GameData
{
    /// <summary>
    /// The main screen's kind (1: the factory), the orders' stage position and the current order.
    /// </summary>
    public static int curPanelType = 1;

    public static UnityEngine.Vector2 mainStagePos;

    public static int curOrder => PlayerPrefs.GetInt(GameDataKey.CurOrder);
}

public static class GameDataKey
{
    public const string CurOrder = "CurOrder";
    public const string HelicopterShow = "HelicopterShow";
    public const string HelicopterFirstMove = "HelicopterFirstMove";
}

/// <summary>
/// Whether the player may still be asked to rate the game (asked once).
/// </summary>
public class AD_SuspendSys
{
    public static readonly AD_SuspendSys Ins = new AD_SuspendSys();

    public bool CanGetAppraiseCA()
    {
        return PlayerPrefs.GetInt("AppraiseCA") == 0;
    }

    public void SetAppraiseCAState()
    {
        PlayerPrefs.SetInt("AppraiseCA", 1);
    }
}

/// <summary>
/// The workshop's items as the main screen counts them: how many it can make, whether the current
/// order's item can be made, whether two can be mixed.
/// </summary>
public class WSItemMgr
{
    public static readonly WSItemMgr Ins = new WSItemMgr();

    public int GetMaxPotatoCanCreatNum()
    {
        return DataStatic.machines.Count(m => m.unlocked);
    }

    public bool CheckPotatoCanBeCreat(OrderInfo order)
    {
        return order != null && order.TargetProp != null && GoodsManager.Inst.GetGoodNum(order.TargetProp.PropId) >= order.Value;
    }

    public bool CheckPotatoCanBeMixed()
    {
        return false;
    }
}

public enum HelicopterDir
{
    Left,
    Right
}

public class StorageItemInfo
{
    public int itemId;
}

/// <summary>
/// The language follows the phone's when the phone's changes and the game has it.
/// </summary>
public static class LanguageTools
{
    public static void InitLanguage()
    {
        LogCurrent();
    }

    public static void LogCurrent()
    {
        SoLogger.Log("language: " + Mgr.localizationMgr.GetCurLanguage());
    }

    public static bool CheckLanguageChanged()
    {
        return Application.systemLanguage != Mgr.localizationMgr.GetCurLanguage() && Mgr.localizationMgr.GetExistLanguage().Contains(Application.systemLanguage);
    }

    public static void SwitchLanguage()
    {
        Mgr.localizationMgr.ChangeLanguage(Application.systemLanguage);
    }
}

/// <summary>
/// The localized texts of its view (the object it sits under) take the current language.
/// </summary>
public class LangCom : MonoBehaviour
{
    public void OnChangeLanguage()
    {
        foreach (var text in transform.parent.GetComponentsInChildren<UGUILocalzitionCom>())
        {
            text.UpdateView();
        }
    }
}

/// <summary>
/// A countdown's background fills as the time runs.
/// </summary>
public class CountDownCom : MonoBehaviour
{
    public Image background_img;
}

public static class ConfigObjectUtils
{
    /// <summary>
    /// The chapters' models, from the save.
    /// </summary>
    public static List<T> GetAllData<T>() where T : ChapterModel
    {
        return (DataStatic.player.playerInfo.chapters ?? new List<ChapterInfo>()).Select(c => (T)new ChapterModel(c)).ToList();
    }
}

public static class GameObjectExtensions
{
    public static T GetMonoBehaviour<T>(this GameObject go) where T : MonoBehaviour
    {
        return go.GetComponent<T>();
    }
}

/// <summary>
/// A day of the login activity, as its node shows it.
/// </summary>
public class LoginActivityModel
{
}

/// <summary>
/// One line of the statistics screen.
/// </summary>
public class StatisticsLineCom : MonoBehaviour
{
}
