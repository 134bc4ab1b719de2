/*
 * Popup that offers doubled offline earnings. Init caches the component, wires whichever of the
 * three buttons are assigned, listens for the ad cooldown event and plays a pop-up sound. Confirm
 * reports OfflineEarning as true, then shows the first rewarded interstitial that is ready, or, if
 * neither is, closes the panel and fires ReceiveDoubleYield itself. Cancel reports OfflineEarning
 * as false and closes; the close button closes without firing anything.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class DoubleProfitPanel : UIObject
{
    public DoubleProfitPanelCom m_panel;
    private float _buffTime;
    public DoubleProfitPanel()
    {

    }

    public override void Init()
    {
        m_panel = transform.GetComponent<DoubleProfitPanelCom>();
        AddEvent();

        Mgr.audioMgr.PlaySound("sound/tips/sfx_ui_index_pop_up_window", 1f);
    }

    private void AddEvent()
    {
        // Unity's bool conversion is false for an unassigned or destroyed Button, so missing
        // buttons are skipped.
        if (m_panel.CancelBtn)
        {
            m_panel.CancelBtn.onClick.AddListener(OnClickCancelBtn);
        }

        if (m_panel.ConfirmBtn)
        {
            m_panel.ConfirmBtn.onClick.AddListener(OnClickConfirmBtn);
        }

        if (m_panel.CloseBtn)
        {
            m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
        }

        AppEntry.Evt.AddListener(Events.GetADCoolDownTime, OnADCoolDownTime);

    }

    private void OnADCoolDownTime(object[] args)
    {
        // A false first argument sends the same OfflineEarning false signal as Cancel.
        if (!(bool)args[0])
        {
            AppEntry.Evt.FireEvent(Events.OfflineEarning, false);
        }
    }

    private void RemoveEvent()
    {
        if (m_panel.CancelBtn)
        {
            m_panel.CancelBtn.onClick.RemoveListener(OnClickCancelBtn);
        }
        if (m_panel.ConfirmBtn)
        {
            m_panel.ConfirmBtn.onClick.RemoveListener(OnClickConfirmBtn);
        }
        if (m_panel.CloseBtn)
        {
            m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
        }
        AppEntry.Evt.RemoveListener(Events.GetADCoolDownTime, OnADCoolDownTime);
    }


    private void OnClickConfirmBtn()
    {
        
        Mgr.audioMgr.PlaySound("sfx_ui_general_click_btn", 1f);
        
        

		AppEntry.Evt.FireEvent(Events.OfflineEarning, true);
		// The first ad kind is checked before the second, so it wins when both are ready.
		if (Mgr.adMgr.HasRewardedInterstitial1TimeToShow())
        {
            Mgr.adMgr.ShowRewardedInterstitial1NoWait();
        }
        else if (Mgr.adMgr.HasRewardedInterstitialTimeToShow())
        {
            Mgr.adMgr.ShowRewardedInterstitial();
        }
        else
        {
            Mgr.uiMgr.Close<DoubleProfitPanel>();
            AppEntry.Evt.FireEvent(Events.ReceiveDoubleYield);
        }         
    }

    private void OnClickCloseBtn()
    {
        RealClose();
        

	}

    private void OnClickCancelBtn()
    {
        AppEntry.Evt.FireEvent(Events.OfflineEarning, false);
        RealClose();     
    }

    public override void Close()
    {
        // Mirrors AddEvent, including the same null checks, before the base close and destruction.
        RemoveEvent();
        base.Close();
        DestroyAll();
    }
}
