/*
 * Popup that tells the player of a money reward. OpenPanel stores the amount on the panel the UI
 * manager adds, and Init fills the title and body from localized strings, plays a sound and resets
 * the ad manager's popup flag and type. A mask tap hands the mask to UIManager.Show, whose
 * callback runs CloseUI. CloseUI sets the flag back, reports the cancel to the ad manager and
 * closes the panel.
 */
using System;
using System.Numerics;
using PririTo;
using UnityEngine;

public class InterstitialADPanel : UIObject
{
    public InterstitialADPanelCom m_panel;
    private int _index;
    private bool isShow;

    //借鉴模式中表示奖励的金钱
    private BigInteger _money;

    public override void Init()
    {
        base.Init();
        ADInit();
        InitView();
        UIManager.AddADView(m_tf);
    }

    /// <summary>
    /// money is the reward the popup tells of.
    /// </summary>
    static public void OpenPanel(BigInteger money)
    {
        // The view loads on a later frame; Init sets it up.
        Mgr.uiMgr.Add<InterstitialADPanel>()._money = money;
    }

    public void InitView()
    {
        InitEvent();
        UpdateDesc();
        // Cleared on every open and set back to true in CloseUI. The type starts as Normal for
        // each showing.
        Mgr.adMgr.interstitialADPanelShow = false;
        Mgr.adMgr.interstitialADPaneType = EnumEventVar.InterstitialADPanelType.Normal;
    }

    private void UpdateDesc()
    {
        m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("fix_ad_loss_title_3");
        // The amount is turned into a string by StringUtils.GetNumStr and formatted into the
        // localized body text.
        m_panel.ContentTxt.text = string.Format(Mgr.localizationMgr.GetStr("fix_ad_loss_body"), StringUtils.GetNumStr(_money));
        Mgr.audioMgr.PlaySound("FEVER", 1f);
    }

    private void InitEvent()
    {
        Closed += CloseUI;
        m_panel.MaskBtn.onClick.AddListener(MaskBtnCb);
    }

    void MaskBtnCb()
    {
        UIManager.Show(m_panel.MaskBtn.gameObject, true, null, () => CloseUI());
    }

    private void CloseUI()
    {
        // Once: a mask tap closes the screen, and the close would call this again.
        DestoryEvent();
        Mgr.adMgr.interstitialADPanelShow = true;
        var type = (int)Mgr.adMgr.interstitialADPaneType;
        // The cancel is reported only when CASUAL_M_POP_TRACKING is positive. Its argument is true
        // when the current type's int equals that value; for example, 2 and 2 give true.
        if (ADConfig.CASUAL_M_POP_TRACKING > 0)
        {
            Mgr.adMgr.CancelInterstitialPanel(type == ADConfig.CASUAL_M_POP_TRACKING);
        }
        Mgr.uiMgr.Close<InterstitialADPanel>();
        EnterOptionController.SetOffPopPanel();
    }

    private void DestoryEvent()
    {
        Closed -= CloseUI;
    }

    public override void Close()
    {
        base.Close();
        ADRelease();
        Mgr.uiMgr.Close<InterstitialADPanel>();
    }
}
