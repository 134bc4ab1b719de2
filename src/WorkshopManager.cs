/*
 * A single shared instance that keeps the workshop's state in CPlayerPrefs JSON records and in
 * CManager models grouped by info.group. Group 2 holds the items being unlocked, group 1 the items
 * on show, and group 4 the outputs that count up over time. Init loads the config, creates or
 * restores the saved records, rolls new daily items when the refresh time has passed, and
 * registers AddAllItem as a per-frame listener. The getters read keys that InitUnlocked writes, so
 * Init must run first. AddAllItem then counts the outputs up about once a second and checks the
 * guide and the bonus display on every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class WorkshopManager : IDisposable
{
    /// <summary>
    /// The static property initializer creates the single instance the first time the class is
    /// used.
    /// </summary>
    public static WorkshopManager Inst { get; } = new WorkshopManager();
    /// <summary>
    /// Seconds counted by AddAllItem toward the next output tick, and CheckItem resets it to 0.
    /// </summary>
    private float _time;
    /// <summary>
    /// A Time.time value that InspectShowItem waits for before checking again.
    /// </summary>
    private float _showItemTime;
    private Dictionary<AdditionType, float> _additionInfos = new Dictionary<AdditionType, float>();
    /// <summary>
    /// Holds the last value GetAdditionByType computed for each machine type.
    /// </summary>
    private Dictionary<eMachineType, float> _machineAdds = new Dictionary<eMachineType, float>();

    public void Init()
    {
        WorkShopConfig.LoadAll();
        // The boost's price stands from the start; the speed-up dialog reads it.
        if (CManager.IsExistModel<df_1_bean>() == false)
        {
            CManager.AddModel(ConfigCenter.Inst.GetApDataConfig().getPriceList("Boost", true));
        }

        // The config models come first because UpdateInfo and the rolled items rely on them. The
        // records must exist before UpdateInfo and the later getters read them.
        InitUnlocked();
        InitEvents();
        UpdateInfo();
    }

    public void StartUnlock()
    {
        // When no item model exists yet, the call retries every second until one does.
        if (CManager.IsExistModel<WorkShopItemModel>() == false)
        {
            SupportBehavior.inst.AddCbAfter(1f, () => { StartUnlock(); });
            return;
        }

        var items = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 2);
        if (items != null && items.Count > 0)
        {
            // maxTime is the acceleration time plus the seconds left until UnlockCompleteTime.
            // Example: an acceleration of 60 with 1000 s left gives 1060.
            int maxTime = GetAccelTime() + (int) (GetUnlockCompleteTime() - TimeUtils.GetNowSec());
            foreach (var item in items)
            {
                // Each item is set to the time left until completion minus its workTime minus 1,
                // and is capped at the time left when that exceeds maxTime. Example: 1000 left,
                // workTime 200 gives 799.
                item.unlockTime = (int) ((GetUnlockCompleteTime() - TimeUtils.GetNowSec() - item.info.workTime) - 1);
                if (maxTime < item.unlockTime)
                {
                    item.unlockTime = (int) (GetUnlockCompleteTime() - TimeUtils.GetNowSec());
                }

                // Every item shares the same completion timestamp.
                item.time = GetUnlockCompleteTime();
            }

            new WorkShopUnlockInfo()
            {
                id = 0,
                unlockTimeList = items,
                maxTime = maxTime,
                accTime = GetAccelTime(),
                unlockCompleteTime = GetUnlockCompleteTime()
            };
        }
    }

    public void UnlockWorkShop()
    {
        // Only the group-0 items start this unlock, and with none the call does nothing.
        var items = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 0);
        if (items != null && items.Count > 0)
        {
            AppEntry.Evt.FireEvent(Events.CloseDeliveryPanel);

            Mgr.uiMgr.Add<UIWorkShopUnlockAnim>().Play(items, () =>
            {
                // The model is looked up by the first item's id, and its time becomes the
                // completion timestamp.
                CManager.GetModel<WorkShopItemModel>(e => e.info.Id == items[0].info.Id)
                    .time = GetUnlockCompleteTime();
                AppEntry.Evt.FireEvent(Events.NotifyAccelSeekBar, 100f);
                AppEntry.Evt.FireEvent(Events.NotifyUnlockItem, 1);
                RefreshWSItems();
                // StartUnlock is delayed one second after the refresh.
                SupportBehavior.inst.AddCbAfter(1f, () => { StartUnlock(); });
            });
        }
    }


    public void BuyItem(int id)
    {
        var items = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 2);
        // With no group-2 items the purchase does nothing. The item with this id is looked up
        // across all groups, and itemIndex is its place among the group-2 items.
        if (items.Count == 0)
        {
            return;
        }

        int time = (int) (GetUnlockCompleteTime() - TimeUtils.GetNowSec());
        var item = CManager.GetModel<WorkShopItemModel>(e => e.info.Id == id);
        var itemIndex = items.FindIndex(e => e.info.Id == id);


        int accTime = GetAccelTime();
        int maxTime = accTime + time;

        // Example: an acceleration of 300 and a workTime of 120 give 180. After the animation,
        // items before the bought one lose 120 and items after it lose 180. The bought item stays
        // unchanged.
        int newAccTime = accTime - item.info.workTime;
        UnityEngine.Debug.Log(JsonConvert.SerializeObject(maxTime));
        UnityEngine.Debug.Log(accTime);
        UnityEngine.Debug.Log(newAccTime);
        UnityEngine.Debug.Log(item.info.workTime);
        CampTreeManager.Inst.GainCampDice(2, 7);

        Mgr.uiMgr.Add<UIWorkShopAccAnim>().Play(new List<WorkShopItemModel>() {item}, () =>
        {
            for (var i = 0; i < items.Count; i++)
            {
                if (i < itemIndex)
                {
                    items[i].unlockTime -= item.info.workTime;
                    items[i].time -= item.info.workTime;
                    continue;
                }

                if (i > itemIndex)
                {
                    items[i].unlockTime -= newAccTime;
                    items[i].time -= newAccTime;
                }
            }

            AppEntry.Evt.FireEvent(Events.NotifyAccelSeekBar, 0.0);
            RefreshWSItems();
        });
    }

    public void CheckItem()
    {
        int accTime = GetAccelTime();
        // The payout runs only when no acceleration time is left. Item 4025 must exist, because
        // its money count is read directly.
        if (accTime == 0)
        {
            Debug.Log("接取奖励");
            int getCoin = CManager.GetModel<WorkShopItemModel>(e => e.info.Id == 4025).GetMoneyCount();
            // The count is divided by 1.8 and truncated. Example: 900 gives 500.
            getCoin = (int) (getCoin * 1 / (1 + 0.8f));
            BalloonStarManager.Inst.AddPlayerCurBalloonActionValue(getCoin);
            BalloonStarManager.Inst.AddPlayerCurBalloonStarValue(1);
            BalloonStarManager.Inst.AddPlayerCostValue(getCoin);
            DynamicAudio.Inst.CalculateOnlyCoinNum(getCoin);
            ManualMainManager.GetBonusList.Emit(getCoin);
            UICoinFrame.TryAddRes(new ADRewardBean((int) ePropId.Money, getCoin), null, 1);
            UICoinController.Inst.myWorkshopSpeedList.Clear();
            // The workshop speed list is cleared and the boost multiplier goes back to 1.
            UICoinController.Inst.WorkShopBoostSpeed = 1f;

            AppEntry.Evt.FireEvent(Events.NotifySpeedText, UICoinController.Inst.m_koinSpeedUITxt + " /5M");

            // Resetting _time restarts AddAllItem's one-second count.
            _time = 0;
            RefreshWSItems();
        }
    }

    public void SkillUpgrade(int id)
    {
        var skillLevelConfig =
            SkillLevelConfig.GetConfigById(CManager.GetModel<WorkShopItemModel>(e => e.skillId == id).info.Id);
        // The level wraps into the range 16 to 35. Example: 5 becomes 21, and 20 becomes 16.
        skillLevelConfig.Level = (skillLevelConfig.Level % 20) + 16;
        UnityEngine.Debug.Log(skillLevelConfig.Level);
        SkillLevelConfig.Set(new List<SkillLevelConfig>()
        {
            skillLevelConfig
        });
        RefreshWSItems();
    }

    public void RefreshWSItems()
    {
        // UpdateInfo runs first, so the config models are added again before the shown items are
        // rebuilt.
        UpdateInfo();
        var item = CManager.GetModel<WorkShopItemModel>(e => e.info.group == 1);
        // Before the first refresh (an hour into a new save) no item shows, and none is rebuilt.
        if (item != null)
        {
            UpdateItems(item);
        }
    }

    private void UpdateItems(WorkShopItemModel itemModel)
    {
        // The model passed in is removed along with the others, but its fields are still read
        // through the reference held.
        CManager.RemoveModels<WorkShopItemModel>(e => e.info.group == 1);

        for (int i = 0; i < 3; i++)
        {
            // The three copies get ids id, id+1 and id+2, and each gets its own cloned info.
            CManager.AddModel(new WorkShopItemModel
            {
                id = itemModel.id + i,
                info = (WorkShopItemInfo) itemModel.info.Clone(),
                skillId = itemModel.skillId,
            });
        }

        AppEntry.Evt.FireEvent(Events.NotifyWSItems);
    }

    /// <summary>
    /// 设置加速时间
    /// </summary>
    /// <param name="time"></param>
    public void SetAccelTime(int time)
    {
        // The whole record is read and written back, so its other keys are kept, and it is saved
        // at once.
        JObject jo = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();

        jo["AccelTime"] = time;

        CPlayerPrefs.SetJObject<WorkShopReuseTimer>(jo);
        CPlayerPrefs.Save();
    }

    public int GetAccelTime()
    {
        JObject jo = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();
        // This relies on InitUnlocked having written AccelTime.
        return jo["AccelTime"].ToObject<int>();
    }

    public double GetRefreshTime()
    {
        JObject jo = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();
        return jo["RefreshTime"].ToObject<double>();
    }

    public List<WorkShopItemModel> GetShowWorkShopItem()
    {
        return CManager.GetModels<WorkShopItemModel>(e => e.info.group == 1);
    }

    public List<WorkShopItemModel> GetWorkShopItems()
    {
        return CManager.GetModels<WorkShopItemModel>(e => e.info.group == 2);
    }

    /// <summary>
    /// 获取解锁完成时间
    /// </summary>
    /// <returns></returns>
    public double GetUnlockCompleteTime()
    {
        JObject jo = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();
        return jo["UnlockCompleteTime"].ToObject<double>();
    }

    /// <summary>
    /// 获取最大解锁时间
    /// </summary>
    /// <returns></returns>
    public int GetMaxUnlockTime()
    {
        var items = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 2);
        int time = GetAccelTime();
        foreach (var item in items)
        {
            // This sum minus the acceleration time is the gem price the speed-up dialog charges.
            time += item.info.workTime;
        }

        return time;
    }

    public bool IsUnlocked()
    {
        JObject jo = CPlayerPrefs.GetJObject<WorkShopAchieveTimer>();

        return jo["AlreadyAchieved"].ToObject<bool>();
    }

    /// <summary>
    /// 初始化解锁完成时间
    /// </summary>
    private void InitUnlocked()
    {
        // Each record is created only when it is absent, so values already saved are never
        // overwritten here.
        if (CPlayerPrefs.HasJObject<WorkShopAchieveTimer>() == false)
        {
            JObject jo = new JObject {{"AlreadyAchieved", false}};

            CPlayerPrefs.SetJObject<WorkShopAchieveTimer>(jo);
            CPlayerPrefs.Save();
        }

        if (CPlayerPrefs.HasJObject<ReadyLevelUpInfo>() == false)
        {
            CPlayerPrefs.SetJObject<ReadyLevelUpInfo>(new JObject {{"index", 0}});
        }

        if (CPlayerPrefs.HasJObject<WorkShopReuseTimer>() == false)
        {
            // RefreshTime starts 3600 s after the first-run timestamp, while each later refresh adds
            // a day (86400 s).
            JObject jo = new JObject
            {
                {"UnlockCompleteTime", TimeUtils.GetNowSec()},
                {"AccelTime", 0},
                {"RefreshTime", TimeUtils.GetNowSec() + 3600},
            };

            CPlayerPrefs.SetJObject<WorkShopReuseTimer>(jo);
            CPlayerPrefs.Save();
        }

        var timers = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();

        double refTime = (double) timers["RefreshTime"];
        // Once RefreshTime has passed, three items are rolled from info ranges 0–5, 6–11 and
        // 12–17, with skill ids 1–6 (the integer Random.Range max is exclusive). RefreshTime then
        // advances by exactly one day (86400 s), however far behind it is.
        if (refTime < TimeUtils.GetNowSec())
        {
            // space is the number of seconds since the refresh was due.
            double space = TimeUtils.GetNowSec() - refTime;
            var rolled = new List<WorkShopItemModel>();
            rolled.Add(CManager.AddModel(new WorkShopItemModel()
            {
                id = 4000,
                info = CManager.AddModel(Random.Range(0, 6)),
                skillId = 1 + Random.Range(0, 6),
                time = refTime + 86400
            }));
            rolled.Add(CManager.AddModel(new WorkShopItemModel()
            {
                id = 4003,
                info = CManager.AddModel(Random.Range(6, 12)),
                skillId = 1 + Random.Range(0, 6),
                time = refTime + 86400
            }));
            rolled.Add(CManager.AddModel(new WorkShopItemModel()
            {
                id = 4006,
                info = CManager.AddModel(Random.Range(12, 18)),
                skillId = 1 + Random.Range(0, 6),
                time = refTime + 86400
            }));
            // count is the number of whole days in the time since RefreshTime plus the time since
            // AwayCheckTime.
            int count = (int) ((space + (TimeUtils.GetNowSec() - CPlayerPrefs.GetDataTime("AwayCheckTime"))) /
                               86400);
            var jObject = CPlayerPrefs.GetJObject<ReadyLevelUpInfo>();
            // The index grows by 3 per counted day plus 5, then by 1 to 3 more when the roll of 0
            // to 100 is at least 50, or by -1 otherwise. Example: index 2, one day and a bonus of
            // 2 give 12. The result is capped at 19.
            jObject["index"] = (int) jObject["index"] + 3 * count + 5 +
                               (Random.Range(0, 101) >= 50 ? Random.Range(1, 4) : -1);
            if ((int) jObject["index"] >= 20)
            {
                jObject["index"] = 19;
            }

            CPlayerPrefs.SetJObject<ReadyLevelUpInfo>(jObject);
            CPlayerPrefs.Save();
            var timer = CPlayerPrefs.GetJObject<WorkShopReuseTimer>();

            timer["RefreshTime"] = refTime + 86400;
            // The rolled items are kept with the record, so the next start shows them again.
            timer["Items"] = JArray.FromObject(rolled);

            CPlayerPrefs.SetJObject<WorkShopReuseTimer>(timer);
            CPlayerPrefs.Save();
        }
        else if (timers["Items"] != null && CManager.IsExistModel<WorkShopItemModel>() == false)
        {
            // A start before the next refresh brings back the items the last one rolled.
            timers["Items"].ToObject<List<WorkShopItemModel>>().ForEach(e => CManager.AddModel(e));
        }

        var items = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 2);
        var specialInfo = CPlayerPrefs.GetJObject<Workshop_Special_Info>();
        // The special timer is handled only when group-2 items exist and a special id is saved.
        if (items is null || specialInfo["id"] == null || items.Count == 0) return;

        float specialTime = (float) specialInfo["time"];
        int itemId = (int) specialInfo["id"];
        int accTime = GetAccelTime();
        var currItem = items.Find(e => e.info.Id == itemId);
        if (specialTime > 0)
        {
            if (accTime > 0)
            {
                currItem.unlockTime = accTime;
                // The local specialTime drops by the acceleration time over that many seconds.
                // Then the item's unlockTime clears and the rest of specialTime runs down to 0.
                DOTween.To(() => specialTime, delta => specialTime = delta, specialTime - accTime, accTime).OnComplete(
                    () =>
                    {
                        currItem.unlockTime = 0;
                        DOTween.To(() => specialTime, delta => specialTime = delta, 0, specialTime);
                    });

                specialInfo["time"] = specialTime;
            }
        }
        else
        {
            // When no special time is left, the item is shown as already unlocked.
            currItem.unlockTime = 0;
        }

        CPlayerPrefs.SetJObject<Workshop_Special_Info>(specialInfo);
        CPlayerPrefs.Save();
    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void InitEvents()
    {
        // Removing the listener first keeps a repeated Init from registering AddAllItem twice.
        PririToMgrProxy.RemoveUpdateListener(AddAllItem);
        PririToMgrProxy.AddUpdateListener(AddAllItem);
        AppEntry.Evt.AddListener(Events.InitAddtion, UpdateAddition);
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    private void UpdateInfo()
    {
        // Every config is added on each call, both from Init and from each RefreshWSItems.
        foreach (var info in WorkShopConfig.Configs.Values)
        {
            CManager.AddModel(info);
        }
        // The outputs (group 4) stand from the start, each once, and AddAllItem counts them up.
        WorkShopConfig.Infos.FindAll(e => e.group == 4 && CManager.GetModel<WorkShopItemModel>(m => m.info.Id == e.Id) == null)
            .ForEach(e => CManager.AddModel(new WorkShopItemModel(e.Id)));
    }

    private void Update()
    {
    }

    private void DestoryEvents()
    {
    }

    private void UpdateAddition()
    {
        // GetAdditionByType(AdditionType) returns 0 for every type, so the departure bonus is set
        // to 0.
        BalloonStarManager.Inst.SetDepartPackageBonus(GetAdditionByType(AdditionType.Departure));
        AppEntry.Evt.FireEvent(Events.UpdateDepartIcon);
    }

    public float GetAdditionByType(AdditionType type)
    {
        return 0;
    }

    public float GetAdditionByType(eMachineType type)
    {
        // CashMachine maps to item 4014, and every other type maps to 4015.
        var newId = type == eMachineType.CashMachine ? 4014 : 4015;


        var item = CManager.GetModel<WorkShopItemModel>(e => e.info.Id == newId).skillId;
        var skillLevelConfig = SkillLevelConfig.GetConfigById(CManager.GetModel<WorkShopItemModel>(e => e.skillId == item)
            .info.Id);

        // The property id is the skill id times 100 plus the level. Example: skill 3 at level 17
        // gives 317.
        var id = item * 100 + skillLevelConfig.Level;

        _machineAdds[type] = ExcelManager.GetRejectProperty<S307Gamebusiness>(id).AdvertisingDeviceImprove;
        return _machineAdds[type];
    }

    public void UpdateAddInfo(object[] param)
    {
    }

    public void AddAllItem()
    {
        // _time grows by the frame time until it reaches 1. On the next frame each group-4 count
        // grows by 1 and _time goes back to 0, so a tick takes a little over a second. A negative
        // _time matches neither branch.
        if (_time >= 0f && _time < 1f)
        {
            _time += Time.deltaTime;
        }
        else if (_time >= 1f)
        {
            foreach (var item in CManager.GetModels<WorkShopItemModel>(e => e.info.group == 4))
            {
                // NotifyWSItems fires once for each output, before that output's count changes.
                AppEntry.Evt.FireEvent(Events.NotifyWSItems);
                UnityEngine.Debug.Log("累加 => " + item.info.Id + "累加前 =》" + item.count);
                item.count += 1f;
                UnityEngine.Debug.Log("累加 => " + item.info.Id + "累加后 =》" + item.count);
            }

            AppEntry.Evt.FireEvent(Events.NotifyBonusRenderer);
            _time = 0f;
        }

        // Both checks run on every frame, whether or not a tick happened.
        InspectGuide();
        InspectShowItem();
    }

    /// <summary>
    /// 轮询显示物品
    /// </summary>
    public void InspectShowItem()
    {
        // Only while no acceleration time remains, at most once in 10 s. The first group-4 item at
        // or above leastOutput shows the bonus object and starts the 10-second recheck.
        if (GetAccelTime() == 0 && Time.time >= _showItemTime)
        {
            var models = CManager.GetModels<WorkShopItemModel>(e => e.info.group == 4);
            if (models == null || models.Count == 0) return;
            foreach (var model in models)
            {
                if (model.count >= model.leastOutput)
                {
                    _showItemTime = Time.time + 10f;
                    AppEntry.Evt.FireEvent(Events.ShowBonusObj);
                    PririToMain.Instance.StartCoroutine(WaitInMainPanel());
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 检查
    /// </summary>
    private void InspectGuide()
    {
        var machines = CManager.GetModels<Building_Model>(e => e.m_buildingType == eMachineType.CashMachine);
        // The tip waits until some cash machine stands at one below MaxLevel. The method also
        // returns early once the tip has been guided.
        bool isMax = machines.Find(e => e.m_buildingLevel == Building_Model.MaxLevel - 1) != null;

        if (GuideManager.Inst.HasGuided(ManualEnum.WORKSHOP_TIP) || isMax == false)
        {
            return;
        }

        // Seven priority guide nodes are removed before the workshop tip is put at the top and
        // announced.
        GuideManager.Inst.RemoveManualNode(ManualEnum.VERY_PRIORITY_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.FIRST_PRIORITY_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.SECOND_PRIORITY_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.PRIORITY_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.REALLY_FIRST_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.ULTIMATE_GUIDE);
        GuideManager.Inst.RemoveManualNode(ManualEnum.SUPREME_GUIDE);

        GuideManager.Inst.AddGuideNodeAtTopShow(ManualEnum.WORKSHOP_TIP);
        AppEntry.Evt.FireEvent(Events.NotifyGuide, ManualEnum.WORKSHOP_TIP);
    }

    /// <summary>
    /// 循环（每10秒检查显示工坊按钮）
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitInMainPanel()
    {
        // The panel check happens before the wait. Because InspectShowItem restarts this
        // coroutine, the check repeats every 10 s while the panel stays closed and output is
        // ready; AddAllItem's checks in between find the 10 s not yet gone.
        if (Mgr.uiMgr.Get<WorkShopPanel>() == null)
        {
            yield return new WaitForSeconds(10);
            InspectShowItem();
        }
    }

    public void Dispose()
    {
    }
}
