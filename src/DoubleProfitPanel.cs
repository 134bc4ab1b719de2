using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Offer to double earnings. Accepting broadcasts OFFLINE_EARNING true and cancelling broadcasts
/// false.
/// </summary>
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

        CEntry.Audio.PlaySound("sound/tips/sfx_ui_index_pop_up_window");
    }

    private void AddEvent()
    {
        // Each button may be unassigned. Missing ones are skipped here and in RemoveEvent.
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

        // A false cool-down result falls back to normal earnings.
        CEntry.Event.AddEventListener<bool>("GetADCoolDownTime", (result) =>
        {
            if (!result)
            {
                CEntry.Event.Broadcast<bool>(EventType.OFFLINE_EARNING, false);
            }
        });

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
    }


    private void OnClickConfirmBtn()
    {
        
        CEntry.Audio.PlaySoundGource(SoundDefine.sfx_ui_general_click_btn);
        
        

		// This is sent before any ad check, so it goes out even when no ad is ready.
		CEntry.Event.Broadcast(EventType.OFFLINE_EARNING, true);
		CEntry.TestUIRay.CloseUIRayTest();
		// The one-time rewarded interstitial is tried first, then the regular one. If neither is
		// ready, the panel closes and the double yield is granted directly.
		if (CEntry.AD.HasRewardedInterstitial1TimeToShow())
        {
            CEntry.AD.ShowRewardedInterstitial1NoWait();
        }
        else if (CEntry.AD.HasRewardedInterstitialTimeToShow())
        {
            CEntry.AD.ShowRewardedInterstitial();
        }
        else
        {
            UI.Instance.Close(UINameConst.DoubleProfitPanel);
            EventCenter.Broadcast(EventType.RECEIVE_DOUBLE_YIELD);
        }         
    }

    private void OnClickCloseBtn()
    {
        // Unlike cancel, this closes without broadcasting OFFLINE_EARNING.
        RealClose();
        

	}

    private void OnClickCancelBtn()
    {
        CEntry.Event.Broadcast<bool>(EventType.OFFLINE_EARNING, false);
        RealClose();     
    }

    public override void Close()
    {
        RemoveEvent();
        base.Close();
        DestroyAll();
    }
}
