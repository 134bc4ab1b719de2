/*
 * A workshop speed-up dialog that offers three ways to end the workshop's wait: paying gems on the
 * confirm button, a one-time free use on the cancel button, and a rewarded video on the reward
 * button. The paid and free routes call WorkshopManager.StartUnlock, zero the saved acceleration
 * time and close the panel. The video route opens the coin unlock panel instead. The state it
 * changes lives elsewhere: the acceleration time in WorkshopManager's saved record, boost counters
 * in CPlayerPrefs and X_GameTools, and speed values on UICoinController. Init wires the buttons of
 * m_panel, so m_panel must be set before Init runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class AcceleratePanel : UIObject
{
    //参数
    public AcceleratePanelCom m_panel;

    private float _buffTime;

    private float _buffMagnification;
    public float BuffTime
    {
        get { return _buffTime; }
        set { _buffTime = value; }
    }

    public float BuffMagnification
    {
        get { return _buffMagnification; }
        set { _buffMagnification = value; }
    }

    public AcceleratePanel()
    {
        // GetFileNameWithoutExtension removes the folders and the extension, so the config is
        // looked up by the bare prefab name.
        InitConfig(System.IO.Path.GetFileNameWithoutExtension("Assets/Other/Resources_moved/UI/Main/WorkShop/AcceleratePanel.prefab"));
    }

    /// <summary>
    /// Whether the boost reward screen opens after this one closes.
    /// </summary>
    private bool boostState;

    /// <summary>
    /// The manager screen of the framework this panel came from is not open here: what follows
    /// its close runs at once.
    /// </summary>
    private void CloseManagerPanel(System.Action afterClose)
    {
        afterClose();
    }

    /// <summary>
    /// The time still to wait for the workshop, in the description.
    /// </summary>
    private void ShowCurrentTime()
    {
        // GetMaxUnlockTime is the saved acceleration time plus the workTime of every group-2 item,
        // formatted by TimeUtils for display.
        m_panel.DesTxt.text = TimeUtils.GetTimeStrExact(WorkshopManager.Inst.GetMaxUnlockTime());
    }

    private float GetRemainTime()
    {
        // OnRewardResult passes this value to the reward button so that its loading state restarts
        // with the boost's remaining reuse time.
        return UICoinController.Inst.GetReuseTime();
    }

    /// <summary>
    /// The boost can be reused at once again.
    /// </summary>
    private void SetMaxReuseBoost()
    {
        UICoinController.Inst.ReUseTime = 0;
    }

    public override void Init()
    {
        AddEvent();
    }

    void AddEvent()
    {
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        m_panel.CancelBtn.onClick.AddListener(OnClickCancelBtn);
        m_panel.ConfirmBtn.onClick.AddListener(OnClickConfirmBtn);
        // The rewarded video is requested under the "boost" placement, and OnRewardResult receives
        // its outcome.
        m_panel.RewardButton.SetListener(() => Mgr.adMgr.ShowRewardVideoAD("boost", OnRewardResult, null));
    }

    void RemoveEvent()
    {
    }

    void OnClickConfirmBtn()
    {
        int accTime = WorkshopManager.Inst.GetAccelTime();
        // GetMaxUnlockTime already adds the acceleration time, so needGems is the total workTime
        // of the group-2 items. Example: acceleration 30 and items of 100 and 50 give a maximum of
        // 180 and a price of 150.
        int needGems = WorkshopManager.Inst.GetMaxUnlockTime() - accTime;
        // The record is filled in before payment, so it holds the acceleration time from before
        // the unlock resets it. This route tags it consume_spend 4, and the free route uses 10.
        df_1 data = new df_1();
        data.spend = StatisticSpendNum.itemCount(accTime.ToString());
        data.consume_spend = 4;
        data.current_time = StatisticMethodCustom.getCurrentTime("minute");
        data.level = Building_Model.GetLevelBuildingByType(eMachineType.ArenaMachine).ToString();
        // The callback does the unlock. StartUnlock comes before SetAccelTime(0), so when
        // StartUnlock runs at once its maxTime still includes the old acceleration time. The
        // tracking in the if body runs only when TryPayDiamond returns true.
        if (UIConfirmPanel.TryPayDiamond(needGems, null, () =>
        {
            WorkshopManager.Inst.StartUnlock();
            WorkshopManager.Inst.SetAccelTime(0);
            Mgr.uiMgr.Close(this);
            UpdateManagerFire.singleton.Emit(eUpdateId.AccelerateDone);
            ManagerPool.GetManager<StatisticsManager>(
                eManagerList.StatisticsManager).AcceConsumeSpend(data);
            AppEntry.Evt.FireEvent(Events.OpenWSAccFun, 1);
        }))
        {
            StatisticManager.Inst.UploadSpend("18",
                CManager.GetModel<df_1_bean>(e => e.CoinType == UI_CoinType.Diamond));

            // The free route adds the same three WorkShopSuccessModel instances.
            for (var i = 0; i < 3; i++)
            {
                CManager.AddModel(new WorkShopSuccessModel());
            }

            GameAnalyticsCom.track_diamond_consume("20", needGems, "Instant Speedup");
            CEvent.Inst.P("I_GAN_Track_diamond_consume", "Instant Speedup", needGems, "Instant Speedup");
            // needGems is reported as both the quality value and the resource value, and the
            // owned-before and owned-after amounts are fixed at "0".
            SDK.SA_Manager.track_sda(
                "sda_0",
                new Dictionary<string, string> {
                    {
                        "NecessaryResources",
                        "0"
                    }, {
                        "IF_DecideToUse",
                        "true"
                    }, {
                        "IF_Enough",
                        "true"
                    }, {
                        "Event_Event_QualityValue",
                        needGems.ToString()
                    }, {
                        "Resources_Type",
                        "Diamond"
                    }, {
                        "Resources_Value",
                        needGems.ToString()
                    }, {
                        "Resources_Value_OwnBefore",
                        "0"
                    }, {
                        "Resources_Value_OwnAfter",
                        "0"
                    }
                }
            );

            // Two NotifySpeedText events fire in a row. The first carries "/" plus the speed
            // truncated to int and formatted by getMinuteOrHourAndTime, and the second carries the
            // raw speed with " /5M". Listeners see the second one last.
            AppEntry.Evt.FireEvent(Events.NotifySpeedText,
                "/" + ConfigUtils.getMinuteOrHourAndTime((int) UICoinController.Inst.m_koinSpeedUITxt));
            AppEntry.Evt.FireEvent(Events.NotifySpeedText, UICoinController.Inst.m_koinSpeedUITxt + " /5M");

            AppEntry.Evt.FireEvent(Events.NotifySeeBoostReuseTime, UICoinController.Inst.GetReuseTime());
        }

        ;
    }

    void OnClickCloseBtn()
    {
        // This closes without starting the unlock. It re-enables the menu buttons and drops the
        // UI-release ManagerModels before closing the panel by type.
        AppEntry.Evt.FireEvent(Events.MenuBtnEnable);
        CManager.RemoveModels<ManagerModel>(e => e.type == GOEdit.ReleaseType.UI);
        Mgr.uiMgr.Close<AcceleratePanel>();
    }

    void OnClickCancelBtn()
    {
        // The free boost is marked used and saved before the unlock steps run; once used, it is
        // gone.
        JObject info = CPlayerPrefs.GetJObject<WorkShopBoostFreeInfo>();
        // A missing key casts to a null bool?, which is not true, so a first use goes on.
        if ((bool?)info["isUsedFree"] == true)
        {
            return;
        }
        info["isUsedFree"] = true;

        CPlayerPrefs.SetJObject<WorkShopBoostFreeInfo>(info);
        CPlayerPrefs.Save();
        StatisticManager.Inst.UploadSpend("18");

        for (var i = 0; i < 3; i++)
        {
            CManager.AddModel(new WorkShopSuccessModel());
        }

        AppEntry.Evt.FireEvent(Events.NotifySpeedText,
            "/" + ConfigUtils.getMinuteOrHourAndTime((int) UICoinController.Inst.m_koinSpeedUITxt));
        // The description is refreshed before StartUnlock and SetAccelTime(0), so it still shows
        // the wait that includes the old acceleration time.
        ShowCurrentTime();
        AppEntry.Evt.FireEvent(Events.NotifySpeedText, UICoinController.Inst.m_koinSpeedUITxt + " /5M");


        AppEntry.Evt.FireEvent(Events.MenuBtnEnable);
        // These steps run in the same order as the paid route's callback.
        WorkshopManager.Inst.StartUnlock();
        WorkshopManager.Inst.SetAccelTime(0);
        Mgr.uiMgr.Close(this);
        UpdateManagerFire.singleton.Emit(eUpdateId.AccelerateDone);
        AppEntry.Evt.FireEvent(Events.OpenWSAccFun, 1);
        StatisticsManager manager =
            ManagerPool.GetManager<StatisticsManager>(eManagerList.StatisticsManager);
        // The boost price model's CoinValue becomes the spend, and the record is sent after the
        // panel has closed.
        var boost = CManager.GetModel<df_1_bean>(e => e.CoinType == UI_CoinType.Boost);
        df_1 data = new df_1();
        data.spend = StatisticSpendNum.itemCount(boost.CoinValue.ToString());
        data.consume_spend = 10;
        data.current_time = StatisticMethodCustom.getCurrentTime("minute");
        data.level = Building_Model.GetLevelBuildingByType(eMachineType.ArenaMachine).ToString();
        manager.AcceConsumeSpend(data);
    }

    public override void Close()
    {
        Mgr.audioMgr.PlaySound("BUTTON_COMMON_CLICK", 1f);

        // CloseManagerPanel runs its callback at once, so this book-keeping happens before the
        // checks below. Example: a stored RewardBoostCost of 40 with a CoinValue of 10 becomes 50,
        // and BoostHour grows by one.
        CloseManagerPanel(() =>
        {
            var model = CManager.GetModel<df_1_bean>(e => e.CoinType == UI_CoinType.Boost);
            CPlayerPrefs.SetInt("RewardBoostCost" + CollectdataForALGA.GetBoostScenes(),
                CPlayerPrefs.GetInt("RewardBoostCost" + CollectdataForALGA.GetBoostScenes()) +
                model.CoinValue);
            X_GameTools.i_BoostHour += 1;
            CPlayerPrefs.SetInt("BoostHour", (int) X_GameTools.i_BoostHour);
            CPlayerPrefs.Save();
            US_ByteEvent.i_Boost();
        });


        // An acceleration time of 0 at close is logged as the "2" variant of the workshop boost
        // success event.
        if (WorkshopManager.Inst.GetAccelTime() == 0)
        {
            DataCollection.OnADEvent("event_watch_workshop_boost_success", "2");
        }

        // The first branch wins whenever no reward panel is open and serviceBoostReward is false,
        // whatever reBoostReward holds. The second branch clears reBoostReward before BoostGame,
        // so the re-boost happens once. Otherwise the reuse time goes out as the speed time bonus.
        if (Mgr.uiMgr.Get<UIBoostRewardPanel>() == null &&
            ((UIBase) ManagerPool.GetManager<UICoinController>(eManagerList.UICoinController))
            .serviceBoostReward == false)
        {
            GameClient.Inst.BoostGame();
        }
        else if (Mgr.uiMgr.Get<UIBoostRewardPanel>() == null &&
                 ((UIBase) ManagerPool.GetManager<UICoinController>(eManagerList.UICoinController)).reBoostReward ==
                 true)
        {
            ((UIBase) ManagerPool.GetManager<UICoinController>(eManagerList.UICoinController)).reBoostReward = false;
            GameClient.Inst.BoostGame();
        }
        else
        {
            AppEntry.Evt.FireEvent(Events.SetSpeedTimeBonus, UICoinController.Inst.ReUseTime);
        }

        if (Mgr.uiMgr.Get<UIBoostRewardPanel>() == null && CPlayerPrefs.GetBool("DepartureClose?"))
        {
            // When the "BonusTroller?" flag is set, the callback reads list[1] first, so it
            // expects at least two countdown timers. A timer counts only while it runs and its
            // current time is below its last time.
            CManager.GetModels<TimerModel>(e => e.type == TimerType.CountDown, action: list =>
            {
                if (CPlayerPrefs.GetBool("BonusTroller?") &&
                    list[1].actionTools.isRuning && list[1].actionTools.curentTime < list[1].actionTools.lastTime)
                {
                    ((UIBase) ManagerPool.GetManager<UICoinController>(eManagerList.UICoinController))
                        .ShowBonus();
                }
                else if (list[0].actionTools.isRuning &&
                         list[0].actionTools.curentTime < list[0].actionTools.lastTime)
                {
                    ((UIBase) ManagerPool.GetManager<UICoinController>(eManagerList.UICoinController)).ShowBonus();
                }
            });
        }

        // The reset needs an empty boost list, the reuse timer flag set and a saved countdown of
        // exactly 60. It then clears the reuse time, the flag and the saved countdown.
        if (UICoinController.Inst.m_boostList.Count == 0 && UICoinController.Inst.boostReuseTimer == true &&
            CPlayerPrefs.GetFloat(KeyUtils.BoostCountDown) == 60)
        {
            UICoinController.Inst.ReUseTime = 0;
            UICoinController.Inst.boostReuseTimer = false;
            CPlayerPrefs.SetFloat(KeyUtils.BoostCountDown, 0);
            SetMaxReuseBoost();
        }

        if (boostState)
        {
            // The flag is cleared before the panel is added, so one set of the flag opens the
            // reward panel once.
            boostState = false;
            Mgr.uiMgr.Add<UIBoostRewardPanel>();
        }

        // While boosts are listed, the current time in seconds is saved, along with the
        // acceleration time in seconds. Example: an acceleration of 5 stores 300.
        if (UICoinController.Inst.m_boostList.Count > 0)
        {
            CPlayerPrefs.SetDouble(KeyUtils.BoostCountDown, TimeUtils.GetNowSec());
            CPlayerPrefs.SetFloat(KeyUtils.BoostCountTime, WorkshopManager.Inst.GetAccelTime() * 60);
        }
    }

    void OnRewardResult(bool result)
    {
        // A false result returns before anything changes, the button's loading state included.
        if (result == false)
        {
            return;
        }

        m_panel.RewardButton.StopLoading();
        // All of this book-keeping is skipped while a UICoinUnlockPanel is already open, so a
        // second unlock panel is never stacked.
        if (Mgr.uiMgr.Get<UICoinUnlockPanel>() == null)
        {
            // The scene's current boost price is copied to AegisBoostCost, BoostPlacements grows
            // by one, and the scene's RewardBoostCost restarts at 0.
            int boostPrice = CPlayerPrefs.GetInt("CostBoost" + CollectdataForALGA.GetBoostScenes());
            CPlayerPrefs.SetInt("AegisBoostCost" + CollectdataForALGA.GetBoostScenes(), boostPrice);
            CPlayerPrefs.Save();
            int boostScenes = CPlayerPrefs.GetInt("BoostPlacements") + 1;
            CPlayerPrefs.SetInt("BoostPlacements", boostScenes);
            CPlayerPrefs.Save();
            CPlayerPrefs.SetInt("RewardBoostCost" + CollectdataForALGA.GetBoostScenes(), 0);
            X_GameTools.i_BoostCount += 1;
            CPlayerPrefs.SetInt("BoostCount", (int) X_GameTools.i_BoostCount);
            df_1_bean model = new df_1_bean();

            CManager.AddModel(ConfigCenter.Inst.GetApDataConfig().getPriceList("Boost", true));
            // BoostCount has just been incremented, so BoostCount - 1 is the zero-based index of
            // this boost. Example: the first boost gives a count of 1 and looks up price index 0.
            // BoostUnclockNum keeps the count itself.
            ConfigCenter.Inst.GetApDataConfig().GetShowPrice(UI_CoinType.Boost, (int) X_GameTools.i_BoostCount - 1,
                out int price);
            int currentUnlock = (int) X_GameTools.i_BoostCount - 1;
            CollectdataForALGA.BoostUnclockNum = (int) X_GameTools.i_BoostCount;
            model.CoinValue = price;
            model.CostType = ePropId.Gem;
            model.CoinType = UI_CoinType.Boost;
            model.UnlockCount = currentUnlock;
            // When the unlock panel confirms, the coin at UnlockCount - 1 is unlocked. Example: a
            // count of 2 gives UnlockCount 1 and unlocks index 0. coinPrice is set before
            // NotifyBackCoin, so listeners read the new price.
            Mgr.uiMgr.Add<UICoinUnlockPanel>().Show(model, () =>
            {
                GameClient.Inst.BoostGame();
                CampTreeManager.Inst.UnlockCoinByIndex(model.UnlockCount - 1);
                CampTreeManager.Inst.GainCampDice((int) MenuType.Boost, 6);

                ShowCurrentTime();
                AppEntry.Evt.FireEvent(Events.NotifyBoostRedTip, "redTipBoost");
                AppEntry.Evt.FireEvent(Events.NotifySpeedText,
                    "/" + ConfigUtils.getMinuteOrHourAndTime((int) UICoinController.Inst.m_koinSpeedUITxt));
                UICoinController.Inst.coinPrice = UICoinController.Inst.unlockPriceNum;
                AppEntry.Evt.FireEvent(Events.NotifyBackCoin, UICoinController.Inst.m_koinSpeedUITxt);
                AppEntry.Evt.FireEvent(Events.NotifySpeedText, UICoinController.Inst.m_koinSpeedUITxt + " /5M");
                AppEntry.Evt.FireEvent(Events.AddCoin, 0 + UICoinController.Inst.m_koinSpeedUITxt);
                AppEntry.Evt.FireEvent(Events.NotifyCoinValueType, "/" + MainUIViewController.Inst.coinTypeString);
                AppEntry.Evt.FireEvent(Events.NotifyCoinValueText, "+" + UICoinController.Inst.m_koinSpeedUITxt.ToString("f2"));
                AppEntry.Evt.FireEvent(Events.EliminateCoin, UICoinController.Inst.coinSpeed);

                AppEntry.Evt.FireEvent(Events.NotifyBoostCountValue);
                AppEntry.Evt.FireEvent(Events.MainEffectClose, BuildingType.SuperCoinMachine, 1f);
                AppEntry.Evt.FireEvent(Events.NotifySeeBoostReuseTime, UICoinController.Inst.GetReuseTime());
            });
            m_panel.CloseBtn.interactable = true;
            PlayerEvent.SendBoostSuccess();
            // The null-conditional makes a missing voucher compare unequal to "1", so the second
            // call to GetAEVoucherData runs only when the first returned data.
            if (PlayerEvent.GetAEVoucherData()?.voucher_id == "1")
            {
                Collectdata.TD_EventTrackWithEventIdName(EventId.CERTIFICATE_CLAIM_SUCCESS,
                    PlayerEvent.GetAEVoucherData().voucher_id);
            }

            PlayerEvent.CheckPrintEDTVoucherStatus(Define.EventCertificateAction.CERTIFICATE_CLAIM_SUCCESS,
                PlayerEvent.GetEDTVoucherData().voucher_id);
        }

        // With acceleration left, the event id is combined with that time in seconds. Example: 3
        // gives 180.
        if (WorkshopManager.Inst.GetAccelTime() == 0)
        {
            DataCollection.OnADEvent(EventIdConst.SuccessPerform);
        }
        else
        {
            DataCollection.OnADEvent(EventIdConst.SuccessBoosting + ((int) WorkshopManager.Inst.GetAccelTime() * 60));
        }



        // The boost reward panel opens on every successful result, whether or not the unlock block
        // ran.
        Mgr.uiMgr.Add<UIBoostRewardPanel>();

        CPlayerPrefs.SetInt("IsShowMoneyAd", 1);
        m_panel.RewardButton.startLoading(GetRemainTime());

        //判断是否解锁成就boost
        DataCollection.OnAchievementEvent(11);

        BCloudEvent.boost_open();
        // WindowManager.Inst may be null, and then a null package id is passed on.
        string packageId = WindowManager.Inst?.GetPackageIdBycampTreeType(CampTreeType.BOOST);
        BCloudManager.PostTaskActiveStatusUpdate("boost", 0.2f, 0, packageId);
    }
}
