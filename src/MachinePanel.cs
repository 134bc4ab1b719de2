/*
 * Detail panel for one machine. Two MachineItem cards show the same machine, left and right
 * buttons step through the chapter's built machines, and a block shows the machine icon and its
 * manager's bonus. Before the view loads, InitView only stores the machine and Init shows it
 * later. After that, each InitView reloads the built list and the manager, then calls
 * UpdateInfoView, which lays out the halves by line id, fills both cards, sets the arrows, may
 * start the first-time guide and refreshes the info block. Close removes listeners, sets the guide
 * open time and disposes the cards.
 */
using System;
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MachinePanel : UIObject
{
    public MachinePanelCom m_panel;
    /// <summary>
    /// Manager of the shown machine's type; the info block and the guide read it, so InitView must
    /// set it before UpdateInfoView runs.
    /// </summary>
    private ManagerModel _manager;
    private MachineModel _machineModel;
    private MachineItem machineItem1;
    private MachineItem machineItem2;
    /// <summary>
    /// The machine's info block, in the panel's view.
    /// </summary>
    private MachinePanelCom _machineCom;
    /// <summary>
    /// Built machines as listed when InitView last ran; the arrows move by index in this list.
    /// </summary>
    private List<MachineModel> _unLockMachines;
    /// <summary>
    /// Taken from the machine's currentLineDay; 0 and 3 have their own layouts, and every other
    /// value shares one.
    /// </summary>
    private int lineId;
    public MachinePanel()
    {
        uiAnim = true;
    }

    /// <summary>
    /// The view has loaded: the two cards are made on Item1 and Item2, and the machine shows.
    /// </summary>
    public override void Init()
    {
        base.Init();
        activeState = true;
        machineItem1 = new MachineItem();
        machineItem1.Init(m_panel.Item1);
        machineItem2 = new MachineItem();
        machineItem2.Init(m_panel.Item2);
        // _machineCom and m_panel are the same object from here on.
        _machineCom = m_panel;
        InitEvent();
        // Shows the machine InitView stored before the view loaded.
        InitView(_machineModel);
    }

    public static void AddMachinePanel(MachineModel machineModel)
    {
        if (Mgr.uiMgr.Get<MachinePanel>() != null)
        {
            return;
        }

        // Only one machine panel exists at a time; a second call while one is open is ignored,
        // even for another machine.
        Mgr.uiMgr.Add<MachinePanel>().InitView(machineModel);
    }

    /// <summary>
    /// Shows the machine among the chapter's built machines, with its type's manager, laid out by
    /// its line. Before the view has loaded it only keeps the machine; Init shows it then.
    /// </summary>
    public void InitView(MachineModel machineModel)
    {
        _machineModel = machineModel;
        if (m_panel == null)
        {
            return;
        }
        // Reloaded on every InitView, so a machine built since the last call joins the arrow
        // order.
        _unLockMachines = MachineController.Inst().GetMachines(m => m.IsBuilt);
        _manager = MachineController.Inst().GetManager(machineModel.machineType);
        lineId = machineModel.currentLineDay;
        UpdateInfoView();
    }

    #region 场景相机移动

    /// <summary>
    /// Moves the camera to the position of the first parent UI config, passing 6 on big screens and
    /// 7 otherwise.
    /// </summary>
    private void ScenceMoveToSelf()
    {
        CameraFoucsTo cameraFoucsTo =
            new CameraFoucsTo(this.confObj.ParentUIConf[0].CameraPos, ScreenTools.IsBigScreen ? 6 : 7, null);
        cameraFoucsTo.Execute();
    }
    #endregion

    #region 事件

    private void InitEvent()
    {
        m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr("Common_Equipment");
        m_panel.LeftBtn.onClick.RemoveAllListeners();
        m_panel.LeftBtn.onClick.AddListener(LeftBtnCB);
        m_panel.RightBtn.onClick.RemoveAllListeners();
        m_panel.RightBtn.onClick.AddListener(RigthBtnCB);
        m_panel.CloseBtn.onClick.RemoveAllListeners();
        m_panel.CloseBtn.onClick.AddListener(closeBtnCB);
        // While the panel is open, the guide open time takes the MachineFirstTime table value;
        // RemoveEvents sets it again on close.
        GuideInfo.Inst.GuideOpenTime = (long) ((TableGuideGatherGroup) GuideInfo.Inst
            .TableGuideGather[GuideGatherType.MachineFirstTime]).InspectOpenTime;
    }

    private void UpdateInfoView()
    {
        // lineId 0: the left half is 543 wide at x 0, and the right half sits at x 543, 1402 wide
        // on big screens or 1321 otherwise. lineId 3: both halves sit at x 0, the right 1420 or
        // 1020 wide and the left 1260 or 860. Any other lineId: both are 546 wide, with the right
        // at x 546. A sizeDelta y of 0 leaves the height to the anchors.
        switch (lineId)
        {
            case 0:
                m_panel.Left.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                m_panel.Right.GetComponent<RectTransform>().anchoredPosition = new Vector2(543, 0);
                m_panel.Right.sizeDelta = new Vector2(ScreenTools.IsBigScreen ? 1402f : 1321f, 0);
                m_panel.Left.sizeDelta = new Vector2(543, 0);
                break;
            case 3:
                m_panel.Left.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                m_panel.Right.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                m_panel.Right.sizeDelta = new Vector2(ScreenTools.IsBigScreen ? 1020 + 400 : 1020, 0);
                m_panel.Left.sizeDelta = new Vector2(ScreenTools.IsBigScreen ? 860 + 400 : 860, 0);
                break;
            default:
                m_panel.Left.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                m_panel.Right.GetComponent<RectTransform>().anchoredPosition = new Vector2(546, 0);
                m_panel.Right.sizeDelta = new Vector2(546, 0);
                m_panel.Left.sizeDelta = new Vector2(546, 0);
                break;
        }
        // Both cards show the same machine: built, it upgrades, else it builds.
        OperationType type = _machineModel.IsBuilt ? OperationType.Upgrade : OperationType.Build;
        machineItem1.UpdateInfo(type, _machineModel, _manager);
        machineItem2.UpdateInfo(type, _machineModel, _manager);
        
        if (_machineModel.IsBuilt)
        {
            // With three built machines and this one at index 1, both arrows show; at index 0 the
            // left hides, and at index 2 the right. An unbuilt machine hides both.
            m_panel.LeftBtn.gameObject.SetActive(_unLockMachines.FindIndex(e => e == _machineModel) != 0);
            m_panel.RightBtn.gameObject.SetActive(_unLockMachines.FindIndex(e => e == _machineModel) !=
                                                  _unLockMachines.Count - 1);
        }
        else
        {
            m_panel.LeftBtn.gameObject.SetActive(false);
            m_panel.RightBtn.gameObject.SetActive(false);
        }

        // The label is filled with the line id and model id but kept hidden.
        m_panel.lineId.gameObject.SetActive(false);
        m_panel.lineId.text = lineId + " " + _machineModel.ModelId;
        InspectGuide();
        UpdateShowInfo();
    }

    private void UpdateOperationInfo()
    {
        
    }

    /// <summary>
    /// Hides the info block's button, targets, icon and number, and marks the card and block
    /// layouts. UpdateMachineInfo then shows the icon and number again, with the arguments chosen
    /// by lineId.
    /// </summary>
    private void UpdateShowInfo([System.Runtime.InteropServices.Optional] object param)
    {
        machineItem2.m_panel.BtnTitleTxt.SetLayoutAlready();
        machineItem2.m_panel.InfoTxt.SetLayoutAlready();
        machineItem2.m_panel.InfosLygp.SetLayoutAlready();
        machineItem2.m_panel.ButtomLygp.transform.Find("Btn").GetComponent<SurpButton>()
            .SetLayoutAlready();
        machineItem2.m_panel.ExplainTextTxt.transform.parent.GetComponent<LayoutGroup>()
            .SetLayoutAlready();
        machineItem2.m_panel.ButtomLygp.SetLayoutAlready();
        machineItem1.m_panel.BtnTitleTxt.SetLayoutAlready();
        machineItem1.m_panel.InfoTxt.SetLayoutAlready();
        machineItem1.m_panel.InfosLygp.SetLayoutAlready();
        machineItem1.m_panel.ButtomLygp.transform.Find("Btn").GetComponent<SurpButton>()
            .SetLayoutAlready();
        machineItem1.m_panel.ExplainTextTxt.transform.parent.GetComponent<LayoutGroup>()
            .SetLayoutAlready();
        machineItem1.m_panel.ButtomLygp.SetLayoutAlready();
        _machineCom.MachineItemBtn.interactable = false;
        _machineCom.UpDownLyg.SetLayoutAlready();
        _machineCom.CocattarLyg.SetLayoutAlready();
        _machineCom.UpdateTargetLyg.transform.Find("Target2/HeavyIcon").GetComponent<Image>().SetLayoutAlready();
        _machineCom.UpdateTargetLyg.transform.Find("Target3/HeavyIcon").GetComponent<Image>().SetLayoutAlready();
        _machineCom.MachiemIconImg.SetLayoutAlready();
        _machineCom.NumberTxt.SetLayoutAlready();
        _machineCom.CoatarShuzhuTxt.SetLayoutAlready();
        _machineCom.CoatarBeichuTxt.SetLayoutAlready();
        _machineCom.MachineItemBtn.gameObject.SetActive(false);
        _machineCom.UpdateTargetLyg.gameObject.SetActive(false);
        _machineCom.MachiemIconImg.gameObject.SetActive(false);
        _machineCom.NumberTxt.gameObject.SetActive(false);
        // lineId 3 passes its own pair; 0 and every other value pass the same pair.
        switch (lineId)
        {
            case 0:
                UpdateMachineInfo(new object[] {0.827f, 0});
                break;
            case 3:
                UpdateMachineInfo(new object[] {0.843f, 1});
                break;
            default:
                UpdateMachineInfo(new object[] {0.827f, 0});
                break;
        }
    }

    private void UpdateMachineInfo(object[] param)
    {
        // Fills the icon with the sprite named Machine plus the model id and the labels from
        // localization, then marks each layout again after the texts have changed.
        _machineCom.MachiemIconImg.gameObject.SetActive(true);
        _machineCom.NumberTxt.gameObject.SetActive(true);
        _machineCom.CoatarShuzhuTxt.text = Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_G_WorkForce") +
                                            Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_G_WorkForceEffect");
        _machineCom.CoatarBeichuTxt.text = Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_G_Machines");
        _machineCom.MachiemIconImg.sprite = Resources.Load<Sprite>("Machine" + _machineModel.ModelId);
        // _manager must be set before this runs, since its output bonus is the number text.
        _machineCom.NumberTxt.text = _manager.GetCurrentAddPlus().ToString();
        
        machineItem2.m_panel.ExplainTextTxt.transform.parent.GetComponent<LayoutGroup>()
            .SetLayoutAlready();
        machineItem2.m_panel.ButtomLygp.SetLayoutAlready();
        machineItem1.m_panel.ExplainTextTxt.transform.parent.GetComponent<LayoutGroup>()
            .SetLayoutAlready();
        machineItem1.m_panel.ButtomLygp.SetLayoutAlready();
        _machineCom.UpDownLyg.SetLayoutAlready();
        _machineCom.CocattarLyg.SetLayoutAlready();
        _machineCom.UpdateTargetLyg.transform.Find("Target2/HeavyIcon").GetComponent<Image>().SetLayoutAlready();
        _machineCom.UpdateTargetLyg.transform.Find("Target3/HeavyIcon").GetComponent<Image>().SetLayoutAlready();
        _machineCom.Upsetlygp.SetLayoutAlready();
        _machineCom.Upsetlygp.SetLayoutAlready();
        _machineCom.MachiemIconImg.SetLayoutAlready();
        _machineCom.NumberTxt.SetLayoutAlready();
         _machineCom.CoatarShuzhuTxt.SetLayoutAlready();
         _machineCom.CoatarBeichuTxt.SetLayoutAlready();
    }
    /// <summary>
    /// Writes both cards' info, explain and current-level texts. AssistVerify is passed both as the
    /// manager group and as the link group, and the level is wrapped in a rich-text color tag.
    /// </summary>
    private void UpdateTips()
    {
        TableLinkGroup mgrGroup =
            TalentInfo.TableLink[LinkSubTypeManager.AssistVerify];
        machineItem2.m_panel.InfoTxt.gameObject.SetActive(true);
        machineItem1.m_panel.InfoTxt.gameObject.SetActive(true);
        machineItem1.m_panel.ExplainTextTxt.gameObject.SetActive(true);
        machineItem2.m_panel.ExplainTextTxt.gameObject.SetActive(true);
        machineItem2.m_panel.InfoTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,mgrGroup, linkGroup: mgrGroup);
        machineItem1.m_panel.InfoTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,mgrGroup, linkGroup: mgrGroup);
        machineItem1.m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,  mgrGroup,
            true, linkGroup: mgrGroup);
        machineItem2.m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,  mgrGroup,
            true, linkGroup: mgrGroup);
        machineItem2.m_panel.NowLvTxt.text = Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_CurrentLv")+"<color=#FFEECB> "+_machineModel.Level +"</color>";
        machineItem1.m_panel.NowLvTxt.text = Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_CurrentLv") +"<color=#FFEECB> "+ _machineModel.Level + "</color>";
    }

    private void closeBtnCB()
    {
        // Before closing, the camera goes back to the fixed machine position.
        CameraFoucsTo cameraFoucsTo = new CameraFoucsTo(GameEnum.MachinePos, 6, null);
        cameraFoucsTo.Execute();
        Mgr.uiMgr.Close(this);
    }

    private void LeftBtnCB()
    {
        // IndexOf returns -1 for a machine missing from the list, which fails index > 0, so left
        // does nothing then.
        int index = _unLockMachines.IndexOf(_machineModel);
        if (index > 0)
        {
            InitView(_unLockMachines[index - 1]);
            FloatTextManager.ShwoDropFloatText();
        }
    }

    private void RigthBtnCB()
    {
        // -1 passes this test whenever the list is not empty, so the right arrow would open the
        // first machine; UpdateInfoView hides both arrows for an unbuilt machine.
        int index = _unLockMachines.IndexOf(_machineModel);
        if (index < _unLockMachines.Count - 1)
        {
            InitView(_unLockMachines[index + 1]);
            FloatTextManager.ShwoDropFloatText();
        }
    }

    private void RemoveEvents()
    {
        // When the manager is paid in gems, the guide time becomes 7200; otherwise it takes the
        // MachineFirstTime table value.
        GuideInfo.Inst.GuideOpenTime = _manager.GetCurrentUpgradeCost().type == ePropId.Gem
            ? 7200
            : (long) ((TableGuideGatherGroup) GuideInfo.Inst.TableGuideGather[
                GuideGatherType.MachineFirstTime]).InspectOpenTime;
        m_panel.LeftBtn.onClick.RemoveAllListeners();
        m_panel.RightBtn.onClick.RemoveAllListeners();
        m_panel.CloseBtn.onClick.RemoveAllListeners();
    }

    //关闭界面
    public override void Close()
    {
        // Listeners and guide time go first. The cards are disposed only while IsOnShow holds, and
        // the exit callback runs before the close coroutines start.
        RemoveEvents();
        activeState = false;
        if (machineItem1 != null && machineItem1.IsOnShow())
        {
            machineItem1.Dispose();
        }

        if (machineItem2 != null && machineItem2.IsOnShow())
        {
            machineItem2.Dispose();
        }

        if (_exitCloseCb != null)
        {
            _exitCloseCb();
        }

        PririToMain.Instance.StartCoroutine(UpdateCloseAniTween());
        PririToMain.Instance.StartCoroutine(CloseAniEndCB());
    }

    #endregion

    #region 绘制

    //查看按钮触发
    private void InspectGuide()
    {
        // Only an unbuilt machine can start the first-time guide.
        if (_machineModel.IsBuilt)
        {
            return;
        }

        // The guide sub type follows the currency of the manager's upgrade cost: gems choose the
        // middle first-time sub, anything else MachineFirstAuto.
        GuideModel guideModel = GuideInfo.Inst.GetGuideModel(GuideGatherType.MachineFirstTime,
            _manager.GetCurrentUpgradeCost().type == ePropId.Gem
                ? SubTypeManager.MachineMiddleUseFirstTimeGuideSub
                : GuideDetailName.MachineFirstAuto, 1);

        if (!GuideInfo.Inst.CheckHasGuide(guideModel.GuideDetailName))
        {
            return;
        }

        // The level test is strictly less than: with LessOrEqualThanLevel at 5, a machine at level
        // 5 passes only when its type matches the first card button's type.
        if (_machineModel.machineType == machineItem1.m_panel.Btn.type ||
            _machineModel.Level <
            ((TableGuideSubGroup) guideModel.guideSubGroup).LessOrEqualThanLevel)
        {
            if (PririToMain.isOpenNetWork)
            {
                // With network, the guide root's finger click is bound to the first card's button
                // events.
                if (Mgr.uiMgr.Get<MachinePanel>() is MachinePanel uiPanel)
                {
                    UIRoot guide = uiPanel.m_panel.MachineInspectGuideRoot;
                    guide.FingerClickEvent = machineItem1.m_panel.Btn.onClick;
                    guide.GetComponent<UIRoot>().SetActive(true);
                }
            }
            else
            {
                if (Mgr.uiMgr.Get<MachinePanel>() is MachinePanel uiPanel)
                {
                    // Offline, the panel's own Btn is cleared and set to invoke the first card's
                    // button, so repeated calls leave one forwarding listener.
                    uiPanel.m_panel.Btn.onClick.RemoveAllListeners();
                    uiPanel.m_panel.Btn.onClick.AddListener(machineItem1.m_panel.Btn.onClick.Invoke);
                    UIRoot guide = uiPanel.m_panel.MachineInspectGuideRoot;
                    guide.FingerClickEvent = machineItem1.m_panel.Btn.onClick;
                    guide.GetComponent<UIRoot>().SetActive(true);
                }
            }

            // GuideOpen runs once either branch is reached, even when no machine panel was found.
            guideModel.GuideOpen();
        }
    }

    /// <summary>
    /// Hides the guide root of the open machine panel; does nothing when no panel is open or the
    /// root is null.
    /// </summary>
    private void CloseInspectGuide()
    {
        if (Mgr.uiMgr.Get<MachinePanel>() is MachinePanel uiPanel)
        {
            UIRoot guide = uiPanel.m_panel.MachineInspectGuideRoot;
            if (guide != null)
            {
                guide.GetComponent<UIRoot>().SetActive(false);
            }
        }
    }

    #endregion
}
