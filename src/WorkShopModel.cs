/*
 * Wraps the player's workshop record (_info) and the item models built from config. StartUnlock
 * and Unlocked drive a timed unlock cycle: the first stores the duration and start time, the
 * second raises UnlockTime and recomputes Stage and CostList. RefreshWSItems fills the shown
 * offers over several frames, using GetWorkItemProbability and GetRandomItem. Changes to items are
 * announced through AppEntry.Evt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 工作台数据类
/// </summary>

public class WorkShopModel
{
    private WorkShopInfo _info;
    private List<WorkShopItemModel> _showWSItems; //展示的工位
    private List<WorkShopItemModel> _wSItems; //所有工位
    public MachineStage Stage { get; private set; } //主机阶段（6个解锁阶段）

    /// <summary>
    /// The player's workshop record (PlayerInfo.workShopInfo): the stage follows its unlocks.
    /// </summary>
    public WorkShopModel(WorkShopInfo info)
    {
        _info = info;
        _showWSItems = new List<WorkShopItemModel>();
        _wSItems = new List<WorkShopItemModel>();
        UpdateStage();
    }

    /// <summary>
    /// Only starts when no unlock is running. TimeStr1 stores the full duration in seconds as a
    /// compressed string, and UnlockTimeStr stores the start time.
    /// </summary>
    public void StartUnlock() //开始解锁并计算时间
    {
        // IsUnlocked marks an unlock in progress: StartUnlock sets it and Unlocked clears it, so
        // neither acts twice.
        if (_info.IsUnlocked == false)
        {
            _info.TimeStr1 = GetMaxUnlockTime() + ""; //当前解锁用时
            _info.TimeStr1 = Helper.ZipStr(_info.TimeStr1); //压缩
            _info.UnlockTimeStr = Helper.GetNowTimeStr();
            _info.IsUnlocked = true;
        }
    }

    public void Unlocked()
    {
        if (_info.IsUnlocked == true)
        {
            // Analytics is sent only while UnlockTime is 0 to 4.
            if (_info.UnlockTime < 5)
            {
                AnalyticsHelperCs.WorkshopUpgrade((int)_info.UnlockTime);
            }
         
            _info.IsUnlocked = false;
            // UnlockTime rises before UpdateStage, so Stage and CostList describe the new level.
            _info.UnlockTime++; //解锁等级
            UpdateStage(); //更新主机阶段
        }
    }

    private void UpdateStage()
    {
        Stage = (MachineStage)_info.UnlockTime;
        // This needs Stage set first, because GetLevel chooses its row from Stage.
        CostList = new List<PropInfo> { PropInfo.GetNew(ePropId.Money, GetLevel().Cost) };
    }

    public void RefreshWSItems()
    {
        // This runs as a coroutine, so right after the call the shown list is cleared or only
        // partly filled.
        PririToMain.Instance.StartCoroutine(RefreshItem());
    }

    private IEnumerator RefreshItem()
    {
        _showWSItems.Clear();
        List<float> pros = GetWorkItemProbability();
        // Four draws per refresh, each one independent. The same id can come up twice, giving a
        // repeated entry in ItemNews and in the shown list.
        int probNum = 4;
        for (int i = 0; i < probNum; i++)
        {
            // With discount 0, (0 + 2) * 100 = 200 beats every Range(0,100) result, so weightAdd
            // is 2000 whenever WshopStage > 0.
            WorkShopItemInfo itemInfo = GetRandomItem(pros, 0);
            _info.ItemNews.Add(itemInfo.Id);
            yield return null;
            WorkShopItemModel item = _wSItems.Find(e => e.Id == itemInfo.Id);
            if (item == null)
            {
                item = new WorkShopItemModel(itemInfo.Id);
                _wSItems.Add(item);
            }

            _showWSItems.Add(item);
            yield return null;
        }

        _info.IsFirst = false;
    }

    //计算概率
    public List<float> GetWorkItemProbability(bool isOpenBox = false)
    {
        List<float> itemProbability = new List<float>();
        WorkShopItemInfo[] itemInfos;

        // Only Stage1 or a box opening keeps the item with Id 21 in the pool.
        if (Stage == MachineStage.Stage1 || isOpenBox) //第一级或者是宝箱解锁
            itemInfos = ConfigManager.Levels;
        else
            itemInfos = ConfigManager.Levels.Where((item => item.Id != 21)).ToArray();

        List<double> proms = (from item in itemInfos select (double)item.Refresh_Weight).ToList();
        double sum = proms.Sum();
        // Weights are normalised and then summed as they go: weights 1, 1 and 2 give 0.25, 0.5 and
        // 1.0.
        List<double> proms2 = (from oo in proms select oo / sum).ToList();
        double temProm = 0;
        foreach (var prom in proms2)
        {
            temProm += prom;
            itemProbability.Add((float)temProm);
        }

        return itemProbability;
    }

    //按概率随机获得
    public WorkShopItemInfo GetRandomItem(List<float> itemProbability, float discount)
    {
        int weightAdd = 0; //商店不出紫色
        if (UnityEngine.Random.Range(0, 100) < (discount + 2) * 100 && _info.WshopStage > 0)
        {
            weightAdd = 2000;
        }

        List<WorkShopItemInfo> temWSItemInfos = ConfigManager.Levels.ToList();
        // Items with zero weight sort first, and two zero weights get a random order. The rest
        // sort by weight times Color, highest first, with Color 3 items gaining weightAdd.
        temWSItemInfos.Sort((info1, info2) => //权重排序
        {
            int weight1 = info1.Upgrade_Weight; ////灰色武器加权
            if (info1.Color == 3) weight1 += weightAdd; //紫色武器加权

            int weight2 = info2.Upgrade_Weight;
            if (info2.Color == 3) weight2 += weightAdd;
            if (weight1 == 0 && weight2 == 0)
                return UnityEngine.Random.Range(-1.0f, 1.0f) > 0 ? 1 : -1;
            if (weight1 == 0) return -1;
            if (weight2 == 0) return 1;
            return weight2 * info2.Color - weight1 * info1.Color;
        });

        int index = GetRangeIndex(itemProbability);

        return temWSItemInfos[index];
    }

    private int GetRangeIndex(List<float> pros)
    {
        int index = 0;
        // The first cumulative value at or above the roll wins: a roll of 0.3 with 0.25, 0.5 and
        // 1.0 gives index 1. If nothing matches, or a value is above 1, the index stays 0.
        float value = UnityEngine.Random.Range(0, 1f);
        for (int i = 0; i < pros.Count; i++)
        {
            if (pros[i] > 1f)
                break;
            if (pros[i] >= value)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    //发布事件
    public void UpdateItemInfo(WorkShopItemModel wsModel)
    {
        // Shown models fire the event at once. Known but hidden models fire it only when their Id
        // is below the smallest upgradeable Id. Unknown models are added and then fired.
        if (_showWSItems.Contains(wsModel)) // 装备可见
        {
            AppEntry.Evt.FireEvent(Events.RefreshWorkShopItems, wsModel);
            return;
        }

        if (_wSItems.Contains(wsModel)) //解锁装备
        {
            List<WorkShopItemInfo> infos = ConfigManager.Levels.Where((e => e.Upgrade_Weight != 0)).ToList();
            // Min throws when no config item has a nonzero Upgrade_Weight.
            int minUpgradeId = infos.Min(e => e.Id);
            if (minUpgradeId > wsModel.Id)
            {
                AppEntry.Evt.FireEvent(Events.RefreshWorkShopItems, wsModel, minUpgradeId);
            }

            return;
        }

        _wSItems.Add(wsModel); //创建并刷新装备
        AppEntry.Evt.FireEvent(Events.RefreshWorkShopItems, wsModel);
    }

    public double GetUnlockCompleteTime()
    {
        double unlockTime = 0;
        if (_info.IsUnlocked) //第一次解锁
        {
            DateTime nowTime = DateTime.Now;
            DateTime unlockTakeTime = Helper.GetUnlockDateTime(_info.UnlockTimeStr, Stage);
            double second = (nowTime - unlockTakeTime).TotalSeconds;
            // With a full duration of 1800 and 600 seconds passed, 1200 remain. The result goes
            // negative once time is up, and it is 0 when no unlock is running.
            unlockTime = GetMaxUnlockTime() - second; //剩余解锁时间
        }

        return unlockTime;
    }

    //刷新工位时间
    public double GetRefreshTime()
    {
        DateTime nowTime = DateTime.Now;
        // With no new items, the elapsed time is zero and the full 28800 seconds (8 hours) remain.
        // RefreshTime must parse as a DateTime, or this throws.
        TimeSpan time = _info.ItemNews.Count == 0 ? new TimeSpan(0, 0, 0) : nowTime - DateTime.Parse(_info.RefreshTime);
        double second = 28800 - time.TotalSeconds; //剩余商店刷新时间
        return second;
    }

    //工作台UI初始化用
    public List<WorkShopItemModel> GetShowWorkShopItems()
    {
        // Returns the live list, so changes to it change this model.
        return _showWSItems;
    }

    //工作台升级界面初始化
    public List<WorkShopItemModel> GetWorkShopItems()
    {
        return _wSItems;
    }

    //一条装备升级完成更新
    public void ItemUpgradeEnd(int id)
    {
        WorkShopItemModel wsModel = _wSItems.Find(e => e.Id == id);
        if (wsModel != null)
        {
            wsModel.UpdateData();
        }
    }

    //一条装备升级时间
    public void CheckItemUpgradeEnd() //检测新装备升级鉴定完成
    {
        foreach (WorkShopItemModel workItem in _wSItems)
        {
            if (workItem.SkillTime.Item2 > 0) //新装备升级锁定
            {
                // Done once the start plus the seconds have passed. Setting Item2 to 0 stops the
                // item from firing again on the next check.
                if (workItem.SkillTime.Item1.AddSeconds(workItem.SkillTime.Item2) < DateTime.Now)
                {
                    workItem.SkillTime.Item2 = 0;
                    workItem.UnLock = true;
                    AppEntry.Evt.FireEvent(Events.WsItemUnLock, this); //更新
                    ItemUpgradeEnd(workItem.Id);
                }
            }
        }
    }

    //升级武器
    public void SkillUpgrade(int id)
    {
        WorkShopItemModel wModel = _wSItems.Find(m => m.Id == id);

        if (wModel != null)
        {
            wModel.LevelUp();
            // Only visible items get their data refreshed after levelling.
            if (_showWSItems.Contains(wModel))
                ItemUpgradeEnd(id);
        }
    }

    /// <summary>
    /// The workshop's look follows its stage; CostList is what its next unlock costs.
    /// </summary>
    public int Type => (int)Stage;

    public List<PropInfo> CostList = new List<PropInfo>();

    public bool IsUnlocked()
    {
        return _info.IsUnlocked;
    }

    public void SetUnlocked(bool value)
    {
        _info.IsUnlocked = value;
    }

    public int GetMaxUnlockTime()
    {
        // A Time of 30 minutes gives 1800 seconds.
        return GetLevel().Time * 60;
    }

    /// <summary>
    /// The workshop row of the current Stage; past the last row, the last row stands.
    /// </summary>
    private WorkShopLevel GetLevel()
    {
        // Last takes the final config row, in list order, whose Group is at or below Stage, and it
        // throws when there is none.
        return ConfigManager.Workshops.Last(item => item.Group <= Stage);
    }

    public void SetAccelTime(int time) //设置解锁用时
    {
        _info.AccelTime = time;
    }

    public int GetAccelTime() //获取升级作台读条
    {
        return _info.AccelTime;
    }

    public void SetUnlockTimeStr(string timeStr) //设置工作台解锁时间 字符串
    {
        _info.UnlockTimeStr = timeStr;
    }

    public void ClearItems()
    {
        _wSItems.Clear();
    }

    public void ClearItemNew(int id) //清除装备新标识
    {
        WorkShopItemInfo itemInfo = ConfigManager.Levels.FirstOrDefault(info => info.Id == id);
        // The new flag is cleared only for Color 3 items that are in the config and flagged.
        if (itemInfo != null && _info.ItemNews.Contains(id) && itemInfo.Color == 3)
            _info.ItemNews.Remove(id);
    }

    public void ClearAllItemNew()
    {
        // Clears the new flag for every id currently on show.
        _info.ItemNews.RemoveAll(id => _showWSItems.Exists(m => m.Id == id));
    }

    public void AddAllItem()
    {
        // Creates a model for each config item, clears its new flag and shows it, without adding
        // duplicates.
        foreach (WorkShopItemInfo info in ConfigManager.Levels)
        {
            WorkShopItemModel model = _wSItems.Find(m => m.Id == info.Id);
            if (model == null)
            {
                model = new WorkShopItemModel(info.Id);
                _wSItems.Add(model);
            }

            _info.ItemNews.Remove(info.Id);
            if (!_showWSItems.Contains(model))
                _showWSItems.Add(model);
        }
    }

    public void InspectShowItem()
    {
        AppEntry.Evt.FireEvent(Events.RefreshWorkShop);
    }
}
