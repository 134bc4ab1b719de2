using System;
using System.Numerics;
using ADInternal;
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
    }

    static public void OpenPanel()
    {
        InterstitialADPanel panel =
            UIManager.Instance.OpenUI<InterstitialADPanel>(GUI.INTERSTITIAL_AD_Panel) as InterstitialADPanel;
        panel.InitView();
        UIManager.AddADView(panel.m_tf);
    }

    public void InitView()
    {
        InitEvent();
        UpdateDesc();
        // The show flag stays false while the panel is up, and CloseUI sets it back to true.
        ThirdPartySDKManager.Instance.SM.interstitialADPanelShow = false;
        ThirdPartySDKManager.Instance.SM.interstitialADPaneType = EnumEventVar.InterstitialADPanelType.Normal;
    }

    private void UpdateDesc()
    {
        m_panel.titleTxt.text = LanguageManager.GetLanguageById("fix_ad_loss_title_3");
        m_panel.bodyTxt.text = string.Format(LanguageManager.GetLanguageById("fix_ad_loss_body"), UIUtil.Converter(_money));
        AudioController.Instance.PlayAudio(AudioConst.FEVER);
    }

    private void InitEvent()
    {
        // Hooking CloseUI to Closed applies the flag reset and tracking on that event as well as
        // on a mask tap.
        Closed += CloseUI;
        m_panel.maskBtn.onClick.AddListener(MaskBtnCb);
    }

    void MaskBtnCb()
    {
        UIManager.Show(m_panel.maskBtn.gameObject, true, null, () => CloseUI());
    }

    private void CloseUI()
    {
        ThirdPartySDKManager.Instance.SM.interstitialADPanelShow = true;
        var type = (int)UIManager.Instance.GetADType();
        // Tracking is sent only when the config value is positive. It reports whether the current
        // ad type equals that value.
        if (ADConfig.CASUAL_M_POP_TRACKING > 0)
        {
            ThirdPartySDKManager.Instance.CancelInterstitialPanel(type == ADConfig.CASUAL_M_POP_TRACKING);
        }
        UIManager.Instance.CloseUI<InterstitialADPanel>(GUI.INTERSTITIAL_AD_Panel);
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
        UIManager.Instance.CloseUI<InterstitialADPanel>(GUI.INTERSTITIAL_AD_Panel);
    }
}
