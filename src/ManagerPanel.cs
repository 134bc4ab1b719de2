using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PririTo;
using MoreMountains.NiceVibrations;

using CCGame.Guide;

public partial class ManagerPanel : UIObject
{
    public ManagerPanelCom m_panel;
    private bool _isLeft;
    private List<ManagerMusterModel> _managerMuster = null;
    public override void Init()
    {
        base.Init();
        AddListener();
        // A set list already held by the model is reused. Otherwise one is built by grouping card
        // models by set ID.
        _managerMuster = ManagerModel.Instance.GetManagerMusterModel();
        if (_managerMuster == null)
        {
            _managerMuster = new List<ManagerMusterModel>();
            var musters = ManagerModel.Instance.GetManagerCardModels();
            foreach (var model in musters)
            {
                // Only the first card of each set ID adds an entry, so sets keep their order of
                // first appearance.
                var Muster = _managerMuster.Find(e => { return e.Muster.ID == model.managerMuster.ID; });
                if (Muster == null)
                {
                    ManagerMusterModel managerMusterModel = new ManagerMusterModel();
                    managerMusterModel.nodeModels = ManagerModel.Instance.GetManagerNodeModelByID(model.managerMuster.ID);
                    managerMusterModel.Muster = model.managerMuster;
                    _managerMuster.Add(managerMusterModel);
                }
            }
        }
    }

    private void AddListener()
    {
        m_panel.ProductionBtn.onClick.AddListener(OnClickProductionBtn);
        m_panel.SalesBtn.onClick.AddListener(OnClickSalesBtn);
        m_panel.HireBtn.onClick.AddListener(OnClickHireBtn);
        m_panel.BackBtn.onClick.AddListener(OnClickCloseBtn);
    }

    private void RemoveListener()
    {
        m_panel.ProductionBtn.onClick.RemoveListener(OnClickProductionBtn);
        m_panel.SalesBtn.onClick.RemoveListener(OnClickSalesBtn);
        m_panel.HireBtn.onClick.RemoveListener(OnClickHireBtn);
        m_panel.BackBtn.onClick.RemoveListener(OnClickCloseBtn);
    }

    private void InitData()
    {
        // _isLeft is false only when filtering is on and the current manager has type 2.
        if (CDataModel.filtrateMing && ManagerModel.Instance.currentManagerModel != null)
        {
            _isLeft = ManagerModel.Instance.currentManagerModel.Manager.type != 2;
        }
        else
        {
            _isLeft = true;
        }
        RefreshView(!_isLeft);
    }

    private void RefreshView(object[] param)
    {
        if (param == null)
        {
            return;
        }
        // param[0] must be a ManagerModel, and an empty array throws.
        ManagerModel md = (ManagerModel)param[0];
        var panelState = md.Manager.type == 2 ? "hire" : "production";
        // This runs before RefreshView, so the guide check sees the tab state from before this
        // refresh.
        InspectGuide();
        UIManager.GetInstance().CloseAllGuide(PageConst.managerPanel, panelState);
        RefreshView(md.Manager.type != 2);
    }

    private void RefreshView(bool isLeft)
    {
        _isLeft = isLeft;

        if (_isLeft)
        {
            OnClickProductionBtn();
        }
        else
        {
            OnClickHireBtn();
        }
    }

    private void OnClickProductionBtn()
    {
        _isLeft = true;
        // The selected tab label is scaled to 1.2 and the others are reset to 1.
        m_panel.ProductionTabName.transform.localScale = Vector3.one * 1.2f;
        m_panel.SalesTabName.transform.localScale = Vector3.one;
        m_panel.HireTabName.transform.localScale = Vector3.one;
    }
    public void OnClickSalesBtn()
    {
        // Sales counts as the left side, the same as production.
        _isLeft = true;
        m_panel.SalesTabName.transform.localScale = Vector3.one * 1.2f;
        m_panel.ProductionTabName.transform.localScale = Vector3.one;
        m_panel.HireTabName.transform.localScale = Vector3.one;
    }
    private void OnClickHireBtn()
    {
        _isLeft = false;
        m_panel.HireTabName.transform.localScale = Vector3.one * 1.2f;
        m_panel.ProductionTabName.transform.localScale = Vector3.one;
        m_panel.SalesTabName.transform.localScale = Vector3.one;
        // Of the tabs, only hire gives sound, vibration and the analytics report.
        OnClickButton();
    }
    private void OnClickCloseBtn()
    {
        OnClickButton();
        // The main panel opens before this one closes.
        UIManager.GetInstance().OpenPanel(PageConst.mainPanel);  
        UIManager.GetInstance().ClosePanel(PageConst.managerPanel);
        EventManager.Instance.TriggerEvent(EventConst.RedPointEvent, Constant.ManagerRefreshPoint);
    }

    private void OnClickButton()
    {
        GameConfigManager.PlayButtonClickEffect();
        MMVibrationManager.Haptic(HapticTypes.LightImpact);
        // Every caller reports "manager_close", including the hire tab. Both result callbacks are
        // empty.
        ReportDataManager.GetInstance().SendUIClickDot("manager_close", "button", s => { }, e => { });
    }

    public override void Close()
    {
        RemoveListener();
        base.Close();
    }
#pragma warning disable 1998
    /// <summary>
    /// Fire-and-forget: the caller continues without waiting for the guide check.
    /// </summary>
    private async void InspectGuide()
    {
        if (_isLeft)
        {
            var mds = ManagerModel.Instance.GetManagerCardModels();
            // No production card means no guide and no scroll.
            var md = mds.Find(o => o.managerIdentity.PrefabName == ManagerPanel.NodeId.Production + "");
            if (md == null) return;
            await UIManager.GetInstance().InspectGuide(GuideControllerSystem.eGuideControllerSystemTag.ManagerTweenEnd, new object[] { (Action)(() => ScrollToMuster(md)) });
        }
    }
#pragma warning restore 1998

    public ManagerPanel() : base(PageConst.managerPanel)
    {
    }

    private void ScrollToMuster(ManagerModel md)
    {
        // The first set whose type equals the manager's type is used. No match means no scroll.
        var gma = _managerMuster.Find(mu => mu.Muster.type == md.Manager.type);
        if (gma != null)
        {
            var index = _managerMuster.IndexOf(gma);
            // The offset is the item size plus 10, so an item of size 200 gives 210. The scroll
            // takes 0.5 seconds.
            m_panel.GMA.OrientToItemIndex(index, m_panel.GMA.ItemSize(index) + 10, 0.5f, true, DG.Tweening.Ease.InOutSine);
        }
    }
}
