/*
 * Popup that holds a reward amount. Like the other ad popups, it runs ADInit and registers its
 * root as an ad view on Init, and releases the ad setup on Close. OpenUI only adds the panel.
 * CancelCB passes the close button to UIManager.Show, with CloseUI as the callback, only when ad
 * output is granted, the helicopter feature is active and the user's helicopter limit has not been
 * reached.
 */
using System.Numerics;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HelicopterPanel : UIObject
{
    private BigInteger rewardMoney;
    public BigInteger RewardMoney
    {
        get => rewardMoney;
        set => rewardMoney = value;
    }

    public HelicopterPanelCom m_panel;

    static public void OpenUI()
    {
        // The view loads on a later frame; Init sets it up.
        Mgr.uiMgr.Add<HelicopterPanel>();
    }

    public override void Init()
    {
        base.Init();
        ADInit();
        InitView();
        UIManager.AddADView(m_tf);
    }

    private void InitView()
    {
        InitEvent();
    }

    private void InitEvent()
    {
    }

    private void CancelCB()
    {
        var authority =SolbeRio.Util.authority;
        var feature = SolbeRio.Util.feature;
        var user = SolbeRio.Util.user;
        if (authority.IsGranted(SolbeRio.Util.GrantType.START_AD_OUTPUT) &&
            feature.IsActivated(SolbeRio.Util.FeatureType.HELICOPTER) &&
            !user.GetLimit<SolbeRio.Util.HelicopterLimit>().IsReachLimit())
        {
            UIManager.Show((GameObject) m_panel.CloseBtn.gameObject, true, null, CloseUI);
        }
    }

    private void ConfirmCB()
    {
    }

    private void CloseUI()
    {
        Mgr.uiMgr.Close<HelicopterPanel>();
    }

    private void DestroyEvent()
    {
    }

    public override void Close()
    {
        base.Close();
        ADRelease();
    }
}
