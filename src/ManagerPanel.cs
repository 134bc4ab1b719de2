/*
 * Drives the manager screen: Init wires the four buttons, adds one row per manager set to the left
 * list and picks the starting tab. The sets come from ManagerModel; when it returns none, they are
 * built from the card models, one per distinct manager type in the order first met. Tab clicks
 * enlarge the chosen title and set _isLeft, which InspectGuide reads to decide whether to ask the
 * guide for a scroll to the Production card's set. Close removes the listeners that Init added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PririTo;
using MoreMountains.NiceVibrations;

public partial class ManagerPanel : UIObject
{
    public ManagerPanelCom m_panel;
    private bool _isLeft;
    /// <summary>
    /// Kept in the same order as the rows of LeftCont, which is what lets ScrollToMuster turn a
    /// set's position here into a scroll index.
    /// </summary>
    private List<ManagerMusterModel> _managerMuster = null;
    public override void Init()
    {
        base.Init();
        AddListener();
        _managerMuster = ManagerModel.Instance.GetManagerMusterModel();
        if (_managerMuster == null)
        {
            _managerMuster = new List<ManagerMusterModel>();
            var musters = ManagerModel.Instance.GetManagerCardModels();
            foreach (var model in musters)
            {
                // Find matches on manager type, so a repeated type adds nothing; cards of types A,
                // B, A give two sets, A then B.
                var Muster = _managerMuster.Find(e => { return e.ManagerType == model.GetManagerType(); });
                if (Muster == null)
                {
                    ManagerMusterModel managerMusterModel = new ManagerMusterModel();
                    // A set's Managers come from GetManagerNodeModelByID for its type, not from
                    // the cards being scanned.
                    managerMusterModel.Managers = ManagerModel.Instance.GetManagerNodeModelByID(model.GetManagerType());
                    managerMusterModel.ManagerType = model.GetManagerType();
                    _managerMuster.Add(managerMusterModel);
                }
            }
        }
        // The sets are the rows of the list.
        foreach (var muster in _managerMuster)
        {
            m_panel.LeftCont.AddData(muster);
        }
        InitData();
    }

    private void AddListener()
    {
        // Each Init adds the handlers once more; Close removes them, so calling Init again without
        // Close makes each click run its handler twice.
        m_panel.ProductionBtn.onClick.AddListener(OnClickProductionBtn);
        m_panel.SalesBtn.onClick.AddListener(OnClickSalesBtn);
        m_panel.HireBtn.onClick.AddListener(OnClickHireBtn);
        m_panel.CloseBtn.onClick.AddListener(OnClickCloseBtn);
    }

    private void RemoveListener()
    {
        m_panel.ProductionBtn.onClick.RemoveListener(OnClickProductionBtn);
        m_panel.SalesBtn.onClick.RemoveListener(OnClickSalesBtn);
        m_panel.HireBtn.onClick.RemoveListener(OnClickHireBtn);
        m_panel.CloseBtn.onClick.RemoveListener(OnClickCloseBtn);
    }

    private void InitData()
    {
        // _isLeft is false only when filtering is on and the current manager is on the Hire tab.
        if (CDataModel.filtrateMing && ManagerModel.Instance.currentManagerModel != null)
        {
            _isLeft = ManagerModel.Instance.currentManagerModel.NodeId != NodeId.Hire;
        }
        else
        {
            _isLeft = true;
        }
        RefreshView(_isLeft);
    }

    /// <summary>
    /// param[0] must be a ManagerModel: a null array is ignored, while an empty array or a null
    /// first entry throws.
    /// </summary>
    private void RefreshView(object[] param)
    {
        if (param == null)
        {
            return;
        }
        ManagerModel md = (ManagerModel)param[0];
        // Runs before the tab below is chosen, so it reads the _isLeft of the previous selection,
        // not md's node.
        InspectGuide();
        RefreshView(md.NodeId != NodeId.Hire);
    }

    private void RefreshView(bool isLeft)
    {
        _isLeft = isLeft;

        if (_isLeft)
        {
            // Selecting from code goes through the click handlers, so choosing Hire here also
            // plays the sound, vibration and analytics dot.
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
        // The chosen title is drawn at 1.2 times its size and the other two at 1, so one title
        // stands out.
        m_panel.ProductionTitleTxt.transform.localScale = Vector3.one * 1.2f;
        m_panel.SalesTitleTxt.transform.localScale = Vector3.one;
        m_panel.HireTitleTxt.transform.localScale = Vector3.one;
    }
    public void OnClickSalesBtn()
    {
        _isLeft = true;
        m_panel.SalesTitleTxt.transform.localScale = Vector3.one * 1.2f;
        m_panel.ProductionTitleTxt.transform.localScale = Vector3.one;
        m_panel.HireTitleTxt.transform.localScale = Vector3.one;
    }
    private void OnClickHireBtn()
    {
        _isLeft = false;
        m_panel.HireTitleTxt.transform.localScale = Vector3.one * 1.2f;
        m_panel.ProductionTitleTxt.transform.localScale = Vector3.one;
        m_panel.SalesTitleTxt.transform.localScale = Vector3.one;
        OnClickButton();
    }
    private void OnClickCloseBtn()
    {
        OnClickButton();
        // The main panel stays open below this one, on the UI layer, and shows again as it closes.
        Mgr.uiMgr.Close<ManagerPanel>();
        // Sent only from the close button; a call to Close() made by other code skips it.
        AppEntry.Evt.FireEvent(Events.RedPointEvent, eInspectRedPointType.Manager);
    }

    private void OnClickButton()
    {
        // The same feedback whichever button called it: a click sound at volume 1, a light haptic
        // and the analytics dot named manager_close.
        Mgr.audioMgr.PlaySound("sfx_ui_general_click_btn", 1f);
        VibrationUtils.Vibrate(HapticTypes.LightImpact);
        Mgr.analyMgr.SendUIClickDot("manager_close", "button");
    }

    public override void Close()
    {
        RemoveListener();
        base.Close();
    }
#pragma warning disable 1998
    private async void InspectGuide()
    {
        if (_isLeft)
        {
            var mds = ManagerModel.Instance.GetManagerCardModels();
            // Takes the first card on the Production node; with none, no guide event is fired.
            var md = mds.Find(o => o.NodeId == ManagerPanel.NodeId.Production);
            if (md == null) return;
            // The guide of the tag runs the scroll when it is due.
            AppEntry.Evt.FireEvent(Events.InspectGuide, "ManagerTweenEnd", (Action)(() => ScrollToMuster(md)));
        }
    }
#pragma warning restore 1998

    public ManagerPanel()
    {
        // Over the main panel, which keeps the UI layer.
        uiLayer = eUILayer.Top;
    }

    private void ScrollToMuster(ManagerModel md)
    {
        var muster = _managerMuster.Find(mu => mu.ManagerType == md.GetManagerType());
        if (muster != null)
        {
            var index = _managerMuster.IndexOf(muster);
            m_panel.LeftCont.SetScrollPosition(index);
        }
    }
}
