/*
 * Runs the main game screen. Init gets the MainPanelCom view and a MainModel, registers event-bus
 * listeners and button clicks, then starts three TimeScheduler loops. The buff loop schedules
 * UpdateBuffInfo after the wait to the nearest buff start of the day; UpdateBuffInfo starts the
 * buffs that are due and schedules the next start. A second loop drives activities and the
 * gift-pack countdown, and a third refreshes the gift-pack button until its end time passes. The
 * other event handlers update the order-stage display, bubbles, the helicopter button flags and a
 * queue of manager-unlock animations, and Close undoes the bus listeners and schedules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using PririTo;
using Task = System.Threading.Tasks.Task;

/// <summary>
/// Holds the state the handlers share: the buff list, gift-pack timing, the menu's open flag and
/// saved position, the helicopter flags and the unlock queue.
/// </summary>
public class MainPanel : UIObject
{
    public MainPanelCom m_panel;

    private GameObject m_curPanel;

    private MainModel m_model;

    /// <summary>
    /// What closing the menu does.
    /// </summary>
    private Action onMenuClose;
    /// <summary>
    /// Filled from BuffMgr by InitBuff, and walked again by UpdateBuffInfo when its scheduled
    /// callback runs.
    /// </summary>
    private List<BuffInfo> buffs;
    
    private List<ActivityInfo> activityInfos;

    /// <summary>
    /// Written only by ResetBuffActTime, together with the first slot of buffWaitActTime.
    /// </summary>
    private float time;
    
    private List<float> buffWaitActTime;
    
    private float buffRefreshTime;
    
    private List<float> buffWaitStopTime;
    
    private int activityDuration;

    /// <summary>
    /// Stage value of the last order that came through the UpdateOrderStage event.
    /// </summary>
    private int curOrderInfoValue = 0;

    /// <summary>
    /// The gift pack that InitGiftBag found. RefreshGiftBagShow reads its end time on each call,
    /// and InitGiftBag schedules that method only after setting this field.
    /// </summary>
    private ShopItemInfo _shopItemInfo;

    private double _giftBagRefreshTime;

    private float _giftBagTime;

    /// <summary>
    /// Queue of manager classify ids, with one unlock animation each. It is the list object passed
    /// in the event, cast and not copied, so additions here are visible to whoever passed it.
    /// </summary>
    private List<int> UnlockManagerId;

    private double _insterADTime;

    /// <summary>
    /// Returned by GetRubbleId; nothing in this class changes it.
    /// </summary>
    private static int _rubbleId = 201;



    /// <summary>
    /// Set when a helicopter button click starts a move and cleared when OnHelicopterBtnCB reports
    /// the move done. While it is set, further clicks are ignored.
    /// </summary>
    public bool isHelicopterMove = false;
    //是否可以显示直升机btn
    private bool canShowHelicopter = false;
    //是否显示
    private bool isShowHelicopter = true;

    private bool _menuOpen;

    /// <summary>
    /// The moving node's anchored position, saved when the menu opens, so CloseMenu can tween back
    /// to it.
    /// </summary>
    private Vector2 menuMoveVctor2;

    public static List<int> RubbleIds;

    /// <summary>
    /// Fills RubbleIds once, with two ids, before the class is first used.
    /// </summary>
    static MainPanel()
    {
        RubbleIds = new List<int>()
        {
            128001,
            128002
        };
    }

    public static int GetRubbleId()
    {
        return _rubbleId;
    }


    /// <summary>
    /// The order matters. The view component must be fetched and initialised before InitInfo and
    /// InitEvent read its widgets, and the model must exist before InitGiftBag reads its refresh
    /// time.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_curPanel = gameObject;
        m_model = new MainModel();
        m_panel = m_curPanel.GetComponent<MainPanelCom>();
        m_panel.Init(this);
        InitInfo();
        InitEvent();
        onMenuClose = CloseMenu;
        // Language is set up after the UpdateLang listener is registered, then the view's language
        // component refreshes its texts.
        LanguageTools.InitLanguage();
        m_panel.lang.OnChangeLanguage();
        UIUtils.Instance.CreatMoneyChange(m_model.gold, m_panel.goldTrans, null);
        RedPointManager.Inst.InspectAll();
    }

    private void InitInfo()
    {
        InitBuff();
        InitActivity();
        InitGiftBag();
    }



    /// <summary>
    /// Finds the shortest wait across all buffs, in seconds, to a start later today and schedules
    /// UpdateBuffInfo for it. For each buff it scans Amount entries from BeginIndex, skips absolute
    /// index 0, and breaks at the first future entry under 9999 s, so each buff contributes its
    /// first such start, not the smallest. Example: at 10:00 (36000 s), one buff has 10:05 then
    /// 11:00, giving 300; another has 10:02, giving 120; the callback runs in 120 s. If the result
    /// stays 9999, nothing is scheduled.
    /// </summary>
    private void InitBuff()
    {
        // Cleared first so that repeated calls, including the one at the end of UpdateBuffInfo,
        // leave only the new schedule.
        TimeScheduler.Ins.UnSchedule(UpdateBuffInfo);
        buffs = BuffMgr.Ins.GetBuffInfo();

        float time = 9999;
        foreach (BuffInfo buff in buffs)
        {
            float value = 9999;
            for (int i = 0; i < buff.Amount; i++)
            {
                if (buff.BeginIndex + i == 0)
                    continue;
                // The converted start is compared with today's seconds since midnight, so only
                // starts later on the same day count.
                float t = BeginTime.Time2Second(buff.BeginTime[buff.BeginIndex + i]);
                if (t - DateTime.Now.TimeOfDay.TotalSeconds > 0)
                {
                    if (t - DateTime.Now.TimeOfDay.TotalSeconds < value)
                    {
                        value = (float) (t - DateTime.Now.TimeOfDay.TotalSeconds);
                        break;
                    }
                }
            }
            if (time < value)
                continue;
            time = value;
            
        }

        if (time != 9999)
        {
            TimeScheduler.Ins.UnSchedule(UpdateBuffInfo);
            TimeScheduler.Ins.Schedule(UpdateBuffInfo, time);    
        }
    }

    /// <summary>
    /// The activity duration is read once here. UpdateActivity is scheduled with a one-second
    /// interval, and it also counts down the gift pack.
    /// </summary>
    private void InitActivity()
    {
        ActivityManager.Inst.Init();
        activityDuration = ActivityManager.Inst.GetActivityTime();
        ActivityManager.Inst.AddActEvent();
        TimeScheduler.Ins.Schedule(UpdateActivity, 1);
    }

    /// <summary>
    /// Picks the first shop item with GiftbagClass 3 whose end time is still ahead today. Without
    /// one, no listener or schedule is set. Example: an end at 20:00 (72000 s) seen at 18:00 (64800
    /// s) gives a refresh time of 72000 and 7200 seconds left. _giftBagRefreshTime keeps the
    /// model's earlier value, read before it is overwritten.
    /// </summary>
    private void InitGiftBag()
    {
        TimeScheduler.Ins.UnSchedule(RefreshGiftBagShow);
        _giftBagTime = 0;
        _giftBagRefreshTime =  m_model.giftPackRefreshTime;
        ShopItemInfo item = ShopDataMgr.Instance.shopItems.Find((g) => g.GiftbagClass == 3 && BeginTime.Time2Second(g.EndTime) - DateTime.Now.TimeOfDay.TotalSeconds > 0);

        if (item != null)
        {
            _shopItemInfo = item;
            // The pack runs today until its end time: the countdown's whole and what is left of it.
            m_model.giftPackRefreshTime = BeginTime.Time2Second(item.EndTime);
            m_model.giftPackTimeNum = (int) m_model.giftPackRefreshTime - (int) DateTime.Now.TimeOfDay.TotalSeconds;
            // Removed before it is added, so calling InitGiftBag again does not register the
            // handler twice.
            AppEntry.Evt.RemoveListener(Events.RefreshGiftBagShow, RefreshGiftBagShow);
            AppEntry.Evt.AddListener(Events.RefreshGiftBagShow, RefreshGiftBagShow);
            
            TimeScheduler.Ins.Schedule(RefreshGiftBagShow, 1);
        }

    }

    /// <summary>
    /// Logs the current language before and after, and switches only when LanguageTools reports a
    /// change.
    /// </summary>
    private void ChangeLanguage(object[] param)
    {
        LanguageTools.LogCurrent();
        if (LanguageTools.CheckLanguageChanged())
        {
            LanguageTools.SwitchLanguage();
        }
        LanguageTools.LogCurrent();
    }

    /// <summary>
    /// Each bus listener added here has a matching RemoveListener in DestroyEvent. curPanelType 1
    /// shows the machine button and 2 hides it; any other value leaves its active state unchanged.
    /// </summary>
    private void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.CloseAllPanels, CloseUIPanel);
        AppEntry.Evt.AddListener(Events.OnMoveMainNode, OnMoveMainNode);
        AppEntry.Evt.AddListener(Events.UpdateOrderStage, UpdateOrderStage);
        AppEntry.Evt.AddListener(Events.OnAddBubble, AddBubble);
        AppEntry.Evt.AddListener(Events.DestoryAllBubble, DestoryAllBubble);
        AppEntry.Evt.AddListener(Events.RefreshView, RefreshView);
        AppEntry.Evt.AddListener(Events.OnAccelBuffBegin, OnAccelBuffBegin);
        AppEntry.Evt.AddListener(Events.OnDoubleCoinBuffBegin, OnDoubleCoinBuffBegin);
        AppEntry.Evt.AddListener(Events.OnChangeHelicopterState, OnChangeHelicopterState);
        AppEntry.Evt.AddListener(Events.OnShowHelicopterBtn_Delay, OnShowHelicopterBtn_Delay);
        AppEntry.Evt.AddListener(Events.OnHelicopterBtnCB, OnHelicopterBtnCB);
        AppEntry.Evt.AddListener(Events.ShowUnlockManger, UnlockManager);
        AppEntry.Evt.AddListener(Events.OpenMapUI, OpenMap);
        m_panel.MachineBtn.OnClickAdd(MachineBtnCB);
        m_panel.SetBtn.OnClickAdd(SetCB);
        m_panel.StaBtn.OnClickAdd(StaCB);
        m_panel.MapBtn.OnClickAdd(MapCB);
        m_panel.ShopBtn.OnClickAdd(ShopBtnCB);
        m_panel.ManagerBtn.OnClickAdd(ManagerBtnCB);
        m_panel.WSItem.OnClickAdd(WSItemCB);
        m_panel.OrderBtn.OnClickAdd(OrderBtnCB);
        m_panel.SuperMarketBtn.OnClickAdd(SuperBtn);
        m_panel.WSBtn.OnClickAdd(WSBtn);
        m_panel.MenuBtn.OnClickAdd(MenuBtn);
        m_panel.VIPBtn.OnClickAdd(VIPBtnCB);
        m_panel.HelicopterBtn.OnClickAdd(HelicopterBtnCB);
        if (GameData.curPanelType == 1)
        {
            m_panel.MachineBtn.gameObject.SetActive(true);
        }
        if (GameData.curPanelType == 2)
        {
            m_panel.MachineBtn.gameObject.SetActive(false);
        }

        AppEntry.Evt.AddListener(Events.UpdateLang, ChangeLanguage);
    }

    
    /// <summary>
    /// On CloseAllPanels, saves statistics, game data, work-item data, orders and production lines,
    /// in that order, and then quits the application.
    /// </summary>
    private void CloseUIPanel(object[] param)
    {
        LocalStorageLoader.Ins.SaveUserStatisticalData();
        LocalStorageLoader.Ins.SaveGameData();
        LocalStorageLoader.Ins.LocalSaveWSItemData();
        LocalStorageLoader.Ins.SaveOrderData();
        SaveManager.SaveAllProductionLineItemData();
        Application.Quit();
    }
    
    /// <summary>
    /// param[0] must be a boxed Vector3. The target is stored in beforMoveVct as soon as the 0.5 s
    /// tween starts, not when it ends.
    /// </summary>
    private void OnMoveMainNode(object[] param)
    {
        m_panel.move.DOLocalMove((Vector3) param[0], 0.5f);
        m_panel.beforMoveVct = (Vector3) param[0];
    }

    /// <summary>
    /// If several arguments are OrderInfo, the last one wins. The red dots are keyed by the stage
    /// value and OrderNum minus one.
    /// </summary>
    private void UpdateOrderStage(object[] param)
    {
        OrderInfo orderInfo = null;
        foreach (var item in param)
        {
            if (item is OrderInfo info)
            {
                orderInfo = info;
            }
        }
        curOrderInfoValue = orderInfo.Value;
        UpdateOrderStage(orderInfo, true);
        RedDotSys.SetRedDotValue(RedDotType.WSItemPotatoCanCreat, orderInfo.Value, orderInfo.OrderNum - 1);
        RedDotSys.SetRedDotValue(RedDotType.WSItemCom, orderInfo.Value, orderInfo.OrderNum - 1);
    }

    /// <summary>
    /// The stage label is orderId / 100 % 10000; for example, 1230512 gives 12305, then 2305. With
    /// num = 250 the labels read +1, +100, +2500, +25000; with num = 80 they read +1, +80, +1000,
    /// +10000.
    /// </summary>
    private void UpdateOrderStage(OrderInfo orderInfo,bool needTween)
    {
        m_model.curStageInfo = orderInfo;
        
        m_panel.stage.text = orderInfo.orderId / 100 % 10000 + Mgr.localizationMgr.GetStr("level");
        
        int num = WSItemMgr.Ins.GetMaxPotatoCanCreatNum();
        m_panel.stage0Num.text = $"+1:";
        m_panel.stage1Num.text = $"+{(num > 100 ? 100 : num)}:";
        m_panel.stage2Num.text = $"+{(num > 100 ? num * 10 : 1000)}:";
        m_panel.stage3Num.text = $"+{(num > 100 ? num * 100 :10000)}:";

        ActionGo iconTween = PoolMgr.Get.Get("OrderStage");
        iconTween.parentGo = m_panel.gameObject;
        // The target slot is S0 to S4, chosen by the stage value mod 5, so value 7 goes to S2. The
        // icon starts at GameData.mainStagePos.
        iconTween.targetGo = m_panel.transform.Find($"OrderBtn/Scroll View/Scroll View/Viewport/Content/S{(int.Parse(orderInfo.Value.ToString()) % 5)}").gameObject;
        iconTween.go.GetComponent<RectTransform>().localPosition = new Vector3
        {
            x = GameData.mainStagePos.x,
            y = GameData.mainStagePos.y,
            z = 0
        };
        iconTween.Active = true;
        // Only stage 1 after the first stage is finished shows the icon in place; every other
        // stage moves it to its slot. Stage 10 then fires the stage-person event.
        if (OrderManager.Ins._isFirstStageFinish && orderInfo.Value == 1)
        {
            UIUtils.Instance.ShowOnceActionGoAndHide(iconTween);
        }
        else
        {
            UIUtils.Instance.MoveOnceActionGoAndHide(iconTween);
        }
        if (orderInfo.Value == 10)
        {
            AppEntry.Evt.FireEvent(Events.MainPanelStagePerson);
        }
        // At stage 15 the appraise guide fires if AD_SuspendSys allows it, and its state is set
        // right after.
        if (orderInfo.Value == 15)
        {
            SoLogger.Log("活动2:"+AD_SuspendSys.Ins.CanGetAppraiseCA());
            if (AD_SuspendSys.Ins.CanGetAppraiseCA())
            {
                AppEntry.Evt.FireEvent(Events.AppraiseGuide);
                AD_SuspendSys.Ins.SetAppraiseCAState();
            }
        }
        
        BubbleMgr.Ins.UpdateStageBubble(orderInfo.Value);
    }
    

    private void AddBubble(object[] param)
    {
        BubbleMgr.Ins.Add((GameObject) param[0]);
    }
    
    private void DestoryAllBubble(object[] param)
    {
        BubbleMgr.Ins.DestoryAll();
    }

    /// <summary>
    /// The gold shows the chapter's money as it stands.
    /// </summary>
    public void OnShow()
    {
        UIUtils.Instance.CreatMoneyChange(m_model.gold, m_panel.goldTrans, null);
    }

    /// <summary>
    /// Hides the lock. The two checks each clear the work-item lock and set their own red dot
    /// independently. The current order comes from the CurOrder PlayerPrefs key.
    /// </summary>
    private void RefreshView(object[] param)
    {
        m_panel.lockGo.SetActive(false);
        if (WSItemMgr.Ins.CheckPotatoCanBeCreat(OrderManager.Ins.GetOrderInfo(PlayerPrefs.GetInt(GameDataKey.CurOrder))))
        {
            m_panel.WSItemBtn_lock.SetActive(false);
            RedDotSys.SetRedDotValue(RedDotType.WSItemPotatoCanCreat, 1);
        }

        if (WSItemMgr.Ins.CheckPotatoCanBeMixed())
        {
            m_panel.WSItemBtn_lock.SetActive(false);
            RedDotSys.SetRedDotValue(RedDotType.WSItemCom, 1);
        }
    }

    /// <summary>
    /// Repeats the InitBuff scan for each buff, but accepts gaps above -1 s so that a start just
    /// reached is still found. InitBuff then reloads the buffs from BuffMgr and schedules the next
    /// start.
    /// </summary>
    private void UpdateBuffInfo(object obj = null)
    {
        foreach (BuffInfo buff in buffs)
        {
            float time = 9999;
            for (int i = 0; i < buff.Amount; i++)
            {
                if (buff.BeginIndex + i == 0)
                    continue;
                float t = BeginTime.Time2Second(buff.BeginTime[buff.BeginIndex + i]);

                if (t - DateTime.Now.TimeOfDay.TotalSeconds > -1)
                {
                    if (t - DateTime.Now.TimeOfDay.TotalSeconds < time)
                    {
                        time = (float) (t - DateTime.Now.TimeOfDay.TotalSeconds);
                        break;
                    }
                }

            }

            // The callback was timed to land on a start, so anything within 1 s of it, before or
            // after, counts as starting now. A 9999 result never triggers.
            if (time <= 1)
            {
                BuffMgr.Ins.BuffStart(buff);
            }
        }
        InitBuff();
    }

    /// <summary>
    /// Each call lowers the pack countdown by one until it reaches zero. RefreshGiftBagShow reads
    /// this counter for the fill.
    /// </summary>
    private void UpdateActivity()
    {
        ActivityManager.Inst.UpdateActivity();
        if (m_model.giftPackTimeNum > 0)
        {
            m_model.giftPackTimeNum--;
        }
    }

    private void OnAccelBuffBegin(object[] args)
    {
        SoLogger.Log("open AccelBuff");
        m_panel.ogEffect.SetActive(true);
    }
    private void OnDoubleCoinBuffBegin(object[] args)
    {
        SoLogger.Log("open DoubleBuff");
        m_panel.goldEffect.SetActive(true);
    }

    #region UI

    #region 礼包
    /// <summary>
    /// Visibility follows the time left to the pack's end, not the model counter. At zero or below,
    /// the button hides and this schedule stops.
    /// </summary>
    private void RefreshGiftBagShow(object[] param)
    {
        int time = BeginTime.Time2Second(_shopItemInfo.EndTime) - (int) DateTime.Now.TimeOfDay.TotalSeconds;
        
        if (time > 0)
        {
            // The fill is the ratio of the time left to the pack's whole time. A zero model value
            // makes this float division give NaN or infinity.
            m_panel.giftBagBtnCoundDown.background_img.fillAmount = (float) m_model.giftPackTimeNum / m_model.giftPackRefreshTime;
            m_panel.GiftBagButton.gameObject.SetActive(true);
        }
        else
        {
            m_panel.GiftBagButton.gameObject.SetActive(false);
            TimeScheduler.Ins.UnSchedule(RefreshGiftBagShow);    
        }
    }

    private void ClickGiftBag()
    {
    }

    #endregion

    #region 按钮
    /// <summary>
    /// Opens the first built machine, or passes null when none is built, because FirstOrDefault
    /// returns the default then.
    /// </summary>
    private void MachineBtnCB()
    {
        MachinePanel.AddMachinePanel(MachineController.Inst().GetMachines(m => m.IsBuilt).FirstOrDefault());
    }

    private void SetCB()
    {
        Mgr.uiMgr.Add<SettingPanel>();
    }

    private void StaCB()
    {
        Mgr.uiMgr.Add<StatisticsPanel>();
    }

    /// <summary>
    /// Both panel types open the same MapPanel; any other type opens nothing.
    /// </summary>
    private void MapCB()
    {
        if (GameData.curPanelType == 1)
        {
            Mgr.uiMgr.Add<MapPanel>();
        }
        else if (GameData.curPanelType == 2)
        {
            Mgr.uiMgr.Add<MapPanel>();
        }
    }

    private void ShopBtnCB()
    {
        ShopPanel.OpenUI();
    }

    private void ManagerBtnCB()
    {
        Mgr.uiMgr.Add<ManagerPanel>();
    }

    private void WSItemCB()
    {
        Mgr.uiMgr.Add<WorkItemPanel>();
    }

    private void OrderBtnCB()
    {
        Mgr.uiMgr.Add<OrderSelectPanel>();
    }

    private void SuperBtn()
    {
        Mgr.uiMgr.Add<SupermarketPanel>();
    }
    
    private void WSBtn()
    {
        Mgr.uiMgr.Add<WorkShopPanel>();
    }

    /// <summary>
    /// Opening saves the node's anchored position, slides it to toHideScreenVct.y and rotates the
    /// icon to -26.8 degrees. The helicopter and VIP buttons get 0 and 0.1 passed to Show.
    /// </summary>
    private void MenuBtn()
    {
        Mgr.audioMgr.PlaySound("add_button", 1f);

        if (_menuOpen)
        {
            CloseMenu();
        }
        else
        {
            _menuOpen = true;
            menuMoveVctor2 = m_panel.move.GetComponent<RectTransform>().anchoredPosition;
            m_panel.move.GetComponent<RectTransform>().DOAnchorPos3D(new Vector3(0, m_panel.toHideScreenVct.y, 0), m_panel.tweenTime);
            m_panel.MenuBtn.image.transform.DORotate(new Vector3(0, 0, -26.8f), m_panel.tweenTime);
            m_panel.HelicopterBtn.Show(0);
            m_panel.VIPBtn.Show(0.1f);
        }
    }

    /// <summary>
    /// The menu slides back and the helicopter and VIP buttons hide.
    /// </summary>
    private void CloseMenu()
    {
        _menuOpen = false;
        m_panel.move.GetComponent<RectTransform>().DOAnchorPos3D(menuMoveVctor2, m_panel.tweenTime);
        m_panel.MenuBtn.image.transform.DORotate(Vector3.zero, m_panel.tweenTime);
        m_panel.HelicopterBtn.gameObject.SetActive(false);
        m_panel.VIPBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// A click made while the scroll wheel is moving is ignored.
    /// </summary>
    private void VIPBtnCB()
    {
        if (Input.mouseScrollDelta.y != 0)
        {
            return;
        }
        Mgr.uiMgr.Add<VIPPanel>();
    }
    
    /// <summary>
    /// Fires a move in the direction opposite to the current shown state and flips the flag at
    /// once. Hiding also hides the gem marker. The move flag blocks clicks until OnHelicopterBtnCB
    /// clears it.
    /// </summary>
    private void HelicopterBtnCB()
    {
        if(isHelicopterMove == true)
        {
            return;
        }
        if(isShowHelicopter == false)
        {
            AppEntry.Evt.FireEvent(Events.OnHelicopterMove,HelicopterDir.Right);
            isShowHelicopter = true;
        }
        else
        {
            AppEntry.Evt.FireEvent(Events.OnHelicopterMove,HelicopterDir.Left);
            isShowHelicopter = false;
            m_panel.helicopterGem.gameObject.SetActive(false);
        }
        isHelicopterMove = true;
        
    }
    
    /// <summary>
    /// The reported direction sets the final shown state: Left means hidden, anything else means
    /// shown.
    /// </summary>
    private void OnHelicopterBtnCB(object[] param)
    {
        HelicopterDir dir = (HelicopterDir) param[0];
        if(dir == HelicopterDir.Left)
        {
            isShowHelicopter = false;
        }
        else
        {
            isShowHelicopter = true;
        }
        isHelicopterMove = false;
    }

    private void TimeSchedule()
    {
        Mgr.notificationMgr.CleanMessage();
        SoLogger.Log("Main Schedule");
    }

    #endregion
    #endregion
    
    #region 计算
    /// <summary>
    /// The default window is 60 to 90 s. Unity's float Random.Range includes both ends.
    /// </summary>
    private float GetRandomBuffTime(float min = 60, float max = 90)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// Only Accel is handled; any other type leaves the timers as they are.
    /// </summary>
    public void ResetBuffActTime(BuffType type, float min, float max)
    {
        switch (type)
        {
            case BuffType.Accel:
                time = buffWaitActTime[0] = GetRandomBuffTime(min, max);
                break;
        }
    }

    /// <summary>
    /// Looks at managers with id 24 or 7 whose open condition is at or below the current order, and
    /// takes the first whose storage item id is 0. It adds that manager's classify to the event's
    /// list, marks every card of that classify unlocked, starts the animation and returns. If none
    /// qualifies, the list is only stored.
    /// </summary>
    private void UnlockManager(object[] param)
    {
        List<ManagerModel> list = new List<ManagerModel>();
        list = ManagerModel.Instance.GetManagerCardModels().FindAll(mm => (mm.GetId() == 24 || mm.GetId() == 7) && mm.OpenConsitionvalue <= GameData.curOrder);
        for (int i = 0; i < list.Count; i++)
        {
            if (ManagerModel.Instance.GetStorageItemInfo(list[i].Classify).itemId == 0)
            {
                UnlockManagerId = (List<int>) param[0];
                for(int j = 0; j<param.Length;j++)
                {
                    if (UnlockManagerId.Contains(list[i].Classify))
                    {
                        continue;
                    }
                    UnlockManagerId.Add(list[i].Classify);
                }
                ManagerModel.Instance.GetManagerCardModels().FindAll(mm => mm.Classify == list[i].Classify)
                    .ForEach(mm => mm.Unlock = true);
                UnlockManagerAnim();
                return;
            }
        }
        UnlockManagerId = (List<int>)param[0];
    }

    
    /// <summary>
    /// async void: UnlockManager does not wait for it and returns right after starting it. The
    /// manager button stays hidden while the queue plays.
    /// </summary>
    async void UnlockManagerAnim()
    {
        m_panel.ManagerBtn.gameObject.SetActive(false);
        foreach (int t in UnlockManagerId)
        {
            // In the button's place, beside it: under the hidden button it would not show.
            var go = UIUtils.Instance.CreateUIGo("NewManagerAnim", m_panel.ManagerBtn.transform.parent);
            go.transform.position = m_panel.ManagerBtn.transform.position;
            // Plays one unlock animation per id in sequence. Each plays its second and its object
            // deactivates; it waits for that, then 0.1 s more, and goes.
            DOVirtual.DelayedCall(1f, () => go.SetActive(false));
            await UIUtils.ReturnAsyncCommonOperateWithAwaitTaskToWait(new WaitUntil(() => go.activeInHierarchy == false), delaySecond: 0.1f);
            Destroy(go);
        }
        // Runs the unlock check again after the animations, so the next qualifying manager is
        // handled in turn. The list is cleared first, so that check's animation has it to itself.
        m_panel.ManagerBtn.gameObject.SetActive(true);
        
        UnlockManagerId.Clear();
        UnlockManager(new object[] { UnlockManagerId });
    }

    /// <summary>
    /// If the HelicopterShow pref is 0, the helicopter moves in and is marked shown. The gem marker
    /// appears only on the first call, and only while HelicopterFirstMove is 0.
    /// </summary>
    private void OnChangeHelicopterState(object[] param)
    {
        //FirstShow:0为未出现，1为已经出现
        if(PlayerPrefs.GetInt(GameDataKey.HelicopterShow) == 0)
        {
            
            AppEntry.Evt.FireEvent(Events.OnHelicopterMove,HelicopterDir.Right);
            isShowHelicopter = true;
        }
        if(OrderManager.isFirstRefresh == false)
        {
            OrderManager.isFirstRefresh = true;
        }
        //第一次触发直升机的出现条件，出现小标
        if(canShowHelicopter == false)
        {
            if(PlayerPrefs.GetInt(GameDataKey.HelicopterFirstMove) == 0)
            {
                m_panel.helicopterGem.gameObject.SetActive(true);
            }
            canShowHelicopter = true;
        }
        
    }

    /// <summary>
    /// Uses the same gem logic as OnChangeHelicopterState, but without the canShowHelicopter guard,
    /// so the check runs on every event.
    /// </summary>
    private void OnShowHelicopterBtn_Delay(object[] param)
    {
        //FirstShow:0为未出现，1为已经出现
        if(PlayerPrefs.GetInt(GameDataKey.HelicopterFirstMove) == 0)
        {
            m_panel.helicopterGem.gameObject.SetActive(true);
        }
        canShowHelicopter = true;
    }
    
    /// <summary>
    /// Matches InitEvent plus the gift-bag listener, and unschedules all three TimeScheduler
    /// callbacks.
    /// </summary>
    private void DestroyEvent()
    {
        AppEntry.Evt.RemoveListener(Events.CloseAllPanels, CloseUIPanel);
        AppEntry.Evt.RemoveListener(Events.OnMoveMainNode, OnMoveMainNode);
        AppEntry.Evt.RemoveListener(Events.UpdateOrderStage, UpdateOrderStage);
        AppEntry.Evt.RemoveListener(Events.OnAddBubble, AddBubble);
        AppEntry.Evt.RemoveListener(Events.DestoryAllBubble, DestoryAllBubble);
        AppEntry.Evt.RemoveListener(Events.RefreshView, RefreshView);
        AppEntry.Evt.RemoveListener(Events.OnAccelBuffBegin, OnAccelBuffBegin);
        AppEntry.Evt.RemoveListener(Events.OnDoubleCoinBuffBegin, OnDoubleCoinBuffBegin);
        AppEntry.Evt.RemoveListener(Events.OnChangeHelicopterState, OnChangeHelicopterState);
        AppEntry.Evt.RemoveListener(Events.OnShowHelicopterBtn_Delay, OnShowHelicopterBtn_Delay);
        AppEntry.Evt.RemoveListener(Events.OnHelicopterBtnCB, OnHelicopterBtnCB);
        AppEntry.Evt.RemoveListener(Events.ShowUnlockManger, UnlockManager);
        AppEntry.Evt.RemoveListener(Events.OpenMapUI, OpenMap);
        AppEntry.Evt.RemoveListener(Events.UpdateLang, ChangeLanguage);
        AppEntry.Evt.RemoveListener(Events.RefreshGiftBagShow, RefreshGiftBagShow);
        TimeScheduler.Ins.UnSchedule(UpdateBuffInfo);
        TimeScheduler.Ins.UnSchedule(UpdateActivity);
        TimeScheduler.Ins.UnSchedule(RefreshGiftBagShow);

    }
    #endregion

    #region Panel开关

    

    #region OpenMap

    /// <summary>
    /// Starts the OpenMap coroutine on PririToMain's instance. The coroutine yields one frame and
    /// ends.
    /// </summary>
    private void OpenMap(object[] param)
    {
        PririToMain.Instance.StartCoroutine(OpenMap());
    }

    IEnumerator OpenMap()
    {
        yield return null;
    }

    #endregion
 
    /// <summary>
    /// The base close runs before the listeners and schedules are removed.
    /// </summary>
    public override void Close()
    {
        base.Close();
        DestroyEvent();
    }
    
    #endregion
}
