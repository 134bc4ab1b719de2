using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using PririTo;
using LocalSave;
using Helicopter;
using Task = System.Threading.Tasks.Task;

public class MainPanel : UIObject
{
    public MainPanelCom m_panel;
    private List<BuffInfo> buffs;
    
    private List<ActivityInfo> activityInfos;

    private float time;
    
    private List<float> buffWaitActTime;
    
    private float buffRefreshTime;
    
    private List<float> buffWaitStopTime;
    
    private int activityDuration;

    private int curOrderInfoValue = 0;

    private ShopItemInfo _shopItemInfo;

    private double _giftBagRefreshTime;

    private float _giftBagTime;

    private List<int> UnlockManagerId;

    private double _insterADTime;

    private static int _rubbleId = 201;



    public bool isHelicopterMove = false;
    //是否可以显示直升机btn
    private bool canShowHelicopter = false;
    //是否显示
    private bool isShowHelicopter = true;

    private bool _menuOpen;

    private Vector2 menuMoveVctor2;

    public static List<int> RubbleIds;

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


    public override void Init()
    {
        base.Init();
        m_curPanel = Main.Instance.Panel.FindPanelByType(PanelType.MainPanel).transform.gameObject;
        m_controller = Main.Instance.Mgr.GetController(m_name);
        m_model = TableMgr.Main.Instance.GetMainModel();
        // m_panel must be set before InitInfo and InitEvent, which both use it.
        m_panel = m_curPanel.GetComponent<MainPanelCom>();
        m_panel.Init(this);
        TableMgr.Main.Instance.SetMainPanel(m_panel);
        Main.Instance.BuyMgr.SetMainVM(m_model);
        InitInfo();
        InitEvent();
        onMenuClose = CB;
        LanguageTools.InitLanguage();
        m_panel.lang.OnChangeLanguage();
        UIUtils.Instance.CreatMoneyChange(m_model.gold, m_panel.goldTrans,Main.materialGold);
    }

    private void InitInfo()
    {
        InitBuff();
        InitActivity();
        InitGiftBag();
    }



    /// <summary>
    /// Schedules UpdateBuffInfo for the nearest upcoming buff start today. Begin times are compared
    /// with seconds since midnight, so a start that has already passed today is not counted.
    /// Example: at 10:00:00 (36000 s) a begin time of 10:05:00 (36300 s) gives a 300 s delay.
    /// </summary>
    private void InitBuff()
    {
        // Cleared first so repeated calls never leave two timers running.
        Main.Instance.Time.UnSchedule(UpdateBuffInfo);
        buffs = Main.Instance.Mgr.GetMgr<BuffMgr>().GetBuffInfo();

        // 9999 marks "no upcoming start". If it survives the loop, nothing is scheduled until
        // InitBuff runs again.
        float time = 9999;
        foreach (BuffInfo buff in buffs)
        {
            float value = 9999;
            for (int i = 0; i < buff.Amount; i++)
            {
                // Absolute index 0 of BeginTime is never treated as a start time.
                if (buff.BeginIndex + i == 0)
                    continue;
                float t = BeginTime.Time2Second(buff.BeginTime[buff.BeginIndex + i]);
                if (t - DateTime.Now.TimeOfDay.TotalSeconds > 0)
                {
                    if (t - DateTime.Now.TimeOfDay.TotalSeconds < value)
                    {
                        value = (float) (t - DateTime.Now.TimeOfDay.TotalSeconds);
                        // Stops at the first future entry in list order, not the smallest one in
                        // the whole list.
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
            Main.Instance.Time.UnSchedule(UpdateBuffInfo);
            Main.Instance.Time.Schedule(UpdateBuffInfo, time);    
        }
    }

    private void InitActivity()
    {
        Main.Instance.Mgr.GetMgr<ActivityMgr>().Init();
        activityDuration = Main.Instance.Mgr.GetMgr<ActivityMgr>().GetActivityTime();
        Main.Instance.Mgr.GetMgr<ActivityMgr>().AddActEvent();
        Main.Instance.Time.Schedule(UpdateActivity, 1);
    }

    private void InitGiftBag()
    {
        Main.Instance.Time.UnSchedule(RefreshGiftBagShow);
        _giftBagTime = 0;
        _giftBagRefreshTime =  _model.giftPackRefreshTime;
        // Takes the first class-3 gift pack whose end time is still ahead today. If there is none,
        // the button is never refreshed.
        ShopItemInfo item = JsonMgr.Shop.Find((g) => g.GiftbagClass == 3 && BeginTime.Time2Second(g.EndTime) - DateTime.Now.TimeOfDay.TotalSeconds > 0);

        if (item != null)
        {
            _shopItemInfo = item;
            // Removing first keeps repeated InitGiftBag calls from subscribing the handler twice.
            Observable.RemoveEvent(ObserableEvent.OnUpdateGiftBag);
            Observable.AddEvent(ObserableEvent.OnUpdateGiftBag).On(RefreshGiftBagShow);
            
            Main.Instance.Time.Schedule(RefreshGiftBagShow, 1);
        }

    }

    private void ChangeLanguage(object[] param)
    {
        LanguageTools.LogCurrent();
        if (Language.Ins.CheckLanguageChanged())
        {
            Language.Ins.SwitchLanguage();
        }
        LanguageTools.LogCurrent();
    }

    private void InitEvent()
    {
        Observable.AddEvent(ObserableEvent.CloseAllPanels).On(CloseUIPanel);
        Observable.AddEvent<Vector3>(ObserableEvent.OnMoveMainNode, OnMoveMainNode);
        Observable.AddEvent<OrderInfo>(ObserableEvent.UpdateOrderStage, UpdateOrderStage);
        Observable.AddEvent<GameObject>(ObserableEvent.AddBubble, AddBubble);
        Observable.AddEvent(ObserableEvent.DestoryAllBubble, DestoryAllBubble);
        Observable.AddEvent(ObserableEvent.RefreshView, RefreshView);
        // The machine button exists only on panel type 1. Other types leave it as it is.
        if (GameData.curPanelType == 1)
        {
            m_panel.machineBtn.gameObject.SetActive(true);
        }
        if (GameData.curPanelType == 2)
        {
            m_panel.machineBtn.gameObject.SetActive(false);
        }

        Observable.AddEvent<object[]>(ObserableEvent.UpdateLang, ChangeLanguage);
    }

    
    /// <summary>
    /// Saves every store before quitting, because nothing runs after Application.Quit. The Unity
    /// editor ignores the quit call.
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
    
    private void OnMoveMainNode(object[] param)
    {
        m_panel.move.DOLocalMove((Vector2) param[0], 0.5f);
        // Records the destination immediately, since the tween takes 0.5 s to get there.
        m_panel.beforMoveVct = (Vector2) param[0];
    }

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
        RedDotSys.SetRedDotValue(RedDotType.WSItemPotatoCanCreat, (int)param[0], (int)param[1] - 1);
        RedDotSys.SetRedDotValue(RedDotType.WSItemCom, (int)param[0], (int)param[1] - 1);
    }

    private void UpdateOrderStage(OrderInfo orderInfo,bool needTween)
    {
        _model.curStageInfo = orderInfo;
        
        // Example: OrderId 1230507 / 100 = 12305, % 10000 = 2305.
        m_panel.stage.text = orderInfo.OrderId / 100 % 10000 + LocalizationMgr.Get("level");
        
        int num = Main.Instance.Mgr.GetMgr<WSItemMgr>().GetMaxPotatoCanCreatNum();
        m_panel.stage0Num.text = $"+1:";
        // Example num 250: shows +100, +2500, +25000. For num ≤ 100 it shows +num, +1000, +10000.
        m_panel.stage1Num.text = $"+{(num > 100 ? 100 : num)}:";
        m_panel.stage2Num.text = $"+{(num > 100 ? num * 10 : 1000)}:";
        m_panel.stage3Num.text = $"+{(num > 100 ? num * 100 :10000)}:";

        ActionGo iconTween = PoolMgr.Get.Get("OrderStage");
        iconTween.parentGo = m_panel.gameObject;
        // Picks slot S0..S4 by Value % 5. Example: Value 7 goes to S2. The path must exist, or
        // Find returns null and .gameObject throws.
        iconTween.targetGo = m_panel.transform.Find($"OrderBtn/Scroll View/Scroll View/Viewport/Content/S{(int.Parse(orderInfo.Value.ToString()) % 5)}").gameObject;
        iconTween.go.GetComponent<RectTransform>().localPosition = new Vector3
        {
            x = GameData.mainStagePos.x,
            y = GameData.mainStagePos.y,
            z = 0
        };
        iconTween.Active = true;
        // After the first stage is finished, stage 1 shows the icon in place instead of flying it.
        if (Main.Instance.Mgr.GetMgr<OrderMgr>()._isFirstStageFinish && orderInfo.Value == 1)
        {
            UIUtils.Instance.ShowOnceActionGoAndHide(iconTween);
        }
        else
        {
            UIUtils.Instance.MoveOnceActionGoAndHide(iconTween);
        }
        if (orderInfo.Value == 10)
        {
            Observable.PostEvent(ObserableEvent.MainPanelStagePerson);
        }
        if (orderInfo.Value == 15)
        {
            Debug.LogError("活动2:"+Main.Instance.Mgr.GetMgr<AD_SuspendSys>().CanGetAppraiseCA());
            if (Main.Instance.Mgr.GetMgr<AD_SuspendSys>().CanGetAppraiseCA())
            {
                Observable.PostEvent(ObserableEvent.AppraiseGuide);
                Main.Instance.Mgr.GetMgr<AD_SuspendSys>().SetAppraiseCAState();
            }
        }
        
        Main.Instance.Mgr.GetMgr<BubbleMgr>().UpdateStageBubble(orderInfo.Value);
    }
    

    private void AddBubble(object[] param)
    {
        Main.Instance.Mgr.GetMgr<BubbleMgr>().Add((GameObject) param[0]);
    }
    
    private void DestoryAllBubble(object[] param)
    {
        Main.Instance.Mgr.GetMgr<BubbleMgr>().DestoryAll();
    }

    private void RefreshView(object[] param)
    {
        m_panel.lockGo.SetActive(false);
        if (Main.Instance.Mgr.GetMgr<WSItemMgr>().CheckPotatoCanBeCreat(Main.Instance.Tab.GetOrderInfo(PlayerPrefs.GetInt(GameDataKey.CurOrder))))
        {
            m_panel.WSItemBtn_lock.SetActive(false);
            RedDotSys.SetRedDotValue(RedDotType.WSItemPotatoCanCreat, 1);
        }

        if (Main.Instance.Mgr.GetMgr<WSItemMgr>().CheckPotatoCanBeMixed())
        {
            m_panel.WSItemBtn_lock.SetActive(false);
            RedDotSys.SetRedDotValue(RedDotType.WSItemCom, 1);
        }
    }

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

                if (t - DateTime.Now.TimeOfDay.TotalSeconds > 0)
                {
                    if (t - DateTime.Now.TimeOfDay.TotalSeconds < time)
                    {
                        time = (float) (t - DateTime.Now.TimeOfDay.TotalSeconds);
                        break;
                    }
                }

            }

            // The callback was timed to land on a start, so anything within 1 s counts as starting
            // now. A 9999 result never triggers.
            if (time <= 1)
            {
                Main.Instance.Mgr.GetMgr<BuffMgr>().BuffStart(buff);
            }
        }
        // Re-arms the timer for the next start. The single schedule is then replaced, not stacked.
        InitBuff();
    }

    /// <summary>
    /// Counts giftPackTimeNum down by one per call and never below zero.
    /// </summary>
    private void UpdateActivity()
    {
        Main.Instance.Mgr.GetMgr<ActivityMgr>().UpdateActivity();
        if (_model.giftPackTimeNum > 0)
        {
            _model.giftPackTimeNum--;
        }
    }

    private void OnAccelBuffBegin(object[] args)
    {
        Debug.LogError("open AccelBuff");
        m_panel.ogEffect.SetActive(true);
    }
    private void OnDoubleCoinBuffBegin(object[] args)
    {
        Debug.LogError("open DoubleBuff");
        m_panel.goldEffect.SetActive(true);
    }

    #region UI

    #region 礼包
    private void RefreshGiftBagShow(object[] param)
    {
        int time = BeginTime.Time2Second(_shopItemInfo.EndTime) - (int) DateTime.Now.TimeOfDay.TotalSeconds;
        
        if (time > 0)
        {
            // The fill is the ratio of the stored refresh time to the model's. A zero model value
            // makes this float division give NaN or infinity.
            m_panel.giftBagBtnCoundDown.background_img.fillAmount = (float) _giftBagRefreshTime / _model.giftPackRefreshTime;
            m_panel.giftBagBtn.gameObject.SetActive(true);
        }
        else
        {
            m_panel.giftBagBtn.gameObject.SetActive(false);
            // Stops polling once the pack's end time of day has passed.
            Main.Instance.Time.UnSchedule(RefreshGiftBagShow);    
        }
    }

    private void ClickGiftBag()
    {
    }

    #endregion

    #region 按钮
    private void MachineBtnCB()
    {
        UICtrl.Ins.OpenUIPanel(MachineUIPanel.MachineUIPanelKey);
    }

    private void SetCB()
    {
        UICtrl.Ins.OpenUIPanel(SetUIPanel.SetUIPanelKey);
    }

    private void StaCB()
    {
        UICtrl.Ins.OpenUIPanel(StatisticalReportPanel.StatisticalReportPanelKey);
    }

    private void MapCB()
    {
        // Panel types other than 1 and 2 open no map.
        if (GameData.curPanelType == 1)
        {
            UICtrl.Ins.OpenUIPanel(MapPanel.MapPanelKey);
        }
        else if (GameData.curPanelType == 2)
        {
            UICtrl.Ins.OpenUIPanel(HDMapPanel.HDMapPanelKey);
        }
    }

    private void ShopBtnCB()
    {
        UICtrl.Ins.OpenUIPanel(ShopUIPanel.ShopUIPanelKey);
    }

    private void ManagerBtnCB()
    {
        UICtrl.Ins.OpenUIPanel(ManagerPanel.ManagerPanelKey);
    }

    private void WSItemCB()
    {
        UICtrl.Ins.OpenUIPanel(WSItemPanel.WSItemPanelKey);
    }

    private void OrderBtnCB()
    {
        UICtrl.Ins.OpenUIPanel(AllOrderPanel.AllOrderPanelKey);
    }

    private void SuperBtn()
    {
        UICtrl.Ins.OpenUIPanel(GameSupersystemPanel.GameSupersystemPanelKey);
    }
    
    private void WSBtn()
    {
        UICtrl.Ins.OpenUIPanel(WSWSystemPanel.WSWSystemPanelKey);
    }

    private void MenuBtn()
    {
        Main.Instance.Audio.PlaySound("add_button");

        if (_menuOpen)
        {
            CB();
        }
        else
        {
            _menuOpen = true;
            // Keeps the pre-slide position so closing the menu can return to it.
            menuMoveVctor2 = m_panel.move.GetComponent<RectTransform>().anchoredPosition;
            m_panel.move.GetComponent<RectTransform>().DOAnchorPos3D(new Vector3(0, m_panel.toHideScreenVct.y, 0), m_panel.tweenTime);
            m_panel.menuBtn.image.transform.DORotate(new Vector3(0, 0, -26.8f), m_panel.tweenTime);
            m_panel.helicopterBtn.Show(0);
            // The 0.1 s delay staggers the VIP button behind the helicopter button.
            m_panel.vipBtn.Show(0.1f);
        }
    }

    private void VIPBtnCB()
    {
        // Ignores the click while the scroll wheel is moving, so scrolling over the button does
        // not open the panel.
        if (Input.mouseScrollDelta.y != 0)
        {
            return;
        }
        UICtrl.Ins.OpenUIPanel(MallVIPPanel.MallVIPPanelKey);
    }
    
    private void HelicopterBtnCB()
    {
        // Input is locked while the helicopter flies. OnHelicopterBtnCB clears the lock when the
        // move is reported, and it also sets the shown state.
        if(isHelicopterMove == true)
        {
            return;
        }
        if(isShowHelicopter == false)
        {
            // Right brings the helicopter in and Left sends it out. The gem hint is hidden once
            // the player sends it away.
            Observable.PostEvent(ObserableEvent.HelicopterMove,HelicopterDir.Right);
            isShowHelicopter = true;
        }
        else
        {
            Observable.PostEvent(ObserableEvent.HelicopterMove,HelicopterDir.Left);
            isShowHelicopter = false;
            m_panel.helicopterBtn.helicopterGem.gameObject.SetActive(false);
        }
        isHelicopterMove = true;
        
    }
    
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
        Main.Instance.NotifyMgr.ClearNotifies();
        Debug.LogError("Main Schedule");
    }

    #endregion
    #endregion
    
    #region 计算
    private float GetRandomBuffTime(float min = 60, float max = 90)
    {
        // The float overload of Random.Range includes both ends. The defaults give 60–90 s.
        return UnityEngine.Random.Range(min, max);
    }

    public void ResetBuffActTime(BuffType type, float min, float max)
    {
        // Only Accel is handled. Other buff types leave the timers unchanged.
        switch (type)
        {
            case BuffType.Accel:
                time = buffWaitActTime[0] = GetRandomBuffTime(min, max);
                break;
        }
    }

    /// <summary>
    /// Of managers 24 and 7 that the current order has reached, only the first whose storage item
    /// id is 0 gets handled per call. All models sharing its Classify are unlocked and the
    /// animation plays. UnlockManagerId is the caller's own list, not a copy.
    /// </summary>
    private void UnlockManager(object[] param)
    {
        List<ManagerModel> list = new List<ManagerModel>();
        list = TableMgr.Main.Instance.GetManagerModelList().FindAll(mm => (mm.Id == 24 || mm.Id == 7) && mm.OpenConsitionvalue <= GameData.curOrder);
        for (int i = 0; i < list.Count; i++)
        {
            if (TableMgr.Main.Instance.GetStorageItemInfo(list[i].Classify).itemId == 0)
            {
                UnlockManagerId = (List<int>) param[0];
                for(int j = 0; j<param.Length;j++)
                {
                    // The Contains check means each Classify is added at most once, however many
                    // times this loop runs.
                    if (UnlockManagerId.Contains(list[i].Classify))
                    {
                        continue;
                    }
                    UnlockManagerId.Add(list[i].Classify);
                }
                TableMgr.Main.Instance.GetManagerModelList().FindAll(mm => mm.Classify == list[i].Classify)
                    .ForEach(mm => mm.Unlock = true);
                UnlockManagerAnim();
                return;
            }
        }
        UnlockManagerId = (List<int>)param[0];
    }

    
    async void UnlockManagerAnim()
    {
        m_panel.managerBtn.gameObject.SetActive(false);
        foreach (int t in UnlockManagerId)
        {
            var go = UIUtils.Instance.CreateUIGo("NewManagerAnim", m_panel.managerBtn);
            // Plays one unlock animation per id in sequence. Each waits until its object
            // deactivates, then 0.1 s more.
            await UIUtils.ReturnAsyncCommonOperateWithAwaitTaskToWait(new WaitUntil(() => go.activeInHierarchy == false), delaySecond: 0.1f);
        }
        // Runs the unlock check again after the animations, so the next qualifying manager is
        // handled in turn. The list is cleared only after that returns.
        UnlockManager(new object[] { UnlockManagerId });
        m_panel.managerBtn.gameObject.SetActive(true);
        
        UnlockManagerId.Clear();
    }

    private void OnChangeHelicopterState(object[] param)
    {
        //FirstShow:0为未出现，1为已经出现
        if(PlayerPrefs.GetInt(GameDataKey.HelicopterShow) == 0)
        {
            
            Observable.PostEvent(ObserableEvent.HelicopterMove,HelicopterDir.Right);
            isShowHelicopter = true;
        }
        if(OrderMgr.isFielrstRefresh == false)
        {
            OrderMgr.isFielrstRefresh = true;
        }
        //第一次触发直升机的出现条件，出现小标
        if(canShowHelicopter == false)
        {
            if(PlayerPrefs.GetInt(GameDataKey.HelicopterFirstMove) == 0)
            {
                m_panel.helicopterBtn.helicopterGem.gameObject.SetActive(true);
            }
            canShowHelicopter = true;
        }
        
    }

    private void OnShowHelicopterBtn_Delay(object[] param)
    {
        //FirstShow:0为未出现，1为已经出现
        if(PlayerPrefs.GetInt(GameDataKey.HelicopterFirstMove) == 0)
        {
            m_panel.helicopterBtn.helicopterGem.gameObject.SetActive(true);
        }
        canShowHelicopter = true;
    }
    
    private void DestroyEvent()
    {
        Observable.RemoveEvent(ObserableEvent.OpenMachineUIPanel);
        Observable.RemoveEvent(ObserableEvent.CloseAllPanels);
        Observable.RemoveEvent(ObserableEvent.OnMoveMainNode);
        Observable.RemoveEvent(ObserableEvent.UpdateOrderStage);
        Observable.RemoveEvent(ObserableEvent.NoEnoughStageToPutPotato);
        Observable.RemoveEvent(ObserableEvent.AddBubble);
        Observable.RemoveEvent(ObserableEvent.DestoryAllBubble);
        Observable.RemoveEvent(ObserableEvent.RefreshView);

    }
    #endregion

    #region Panel开关

    

    #region OpenMap

    private void OpenMap(object[] param)
    {
        StartCoroutine(OpenMap());
    }

    IEnumerator OpenMap()
    {
        yield return null;
    }

    #endregion
 
    public override void Close()
    {
        base.Close();
        // Unsubscribes after base.Close, so the handlers cannot fire on a closed panel.
        DestroyEvent();
    }
    
    #endregion
}
