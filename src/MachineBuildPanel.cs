/*
 * Pop-up that offers building one more machine of the type looked up by id 11. Init fills the
 * texts and icon from that id, takes the chapter's last machine of the type, and wires the build
 * and close buttons. Refresh then uses the controller's build check and the manager's level to
 * decide whether the build button shows. It runs again after each build and whenever
 * RefreshMachineBuild fires. Close removes every listener Init added before the close animation
 * starts.
 */
using System;
using System.Numerics;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MachineBuildPanel : UIObject
{
    public MachineBuildPanelCom m_panel;
    private MachineModel _machineModel;
    private GuideModel guideModel;
    /// <summary>
    /// Shows on the pop-up layer and plays the open and close animation.
    /// </summary>
    public MachineBuildPanel()
    {
        uiLayer = eUILayer.Pop;
        uiAnim = true;
    }

    public override void Init()
    {
        base.Init();
        activeState = true;
        InitEvent();
        m_panel.BuildBtn.onClick.RemoveAllListeners();
        m_panel.BuildBtn.onClick.AddListener(BuildBtnCB);
        // The same id 11 fills the button, title and subtitle formats and picks the machine type
        // below.
        m_panel.BtnTitleTxt.text = string.Format(Mgr.localizationMgr.GetStr("R_CreateBtn"), GameTools.GetNumberName(11));
        m_panel.TitleTxt.text = string.Format(Mgr.localizationMgr.GetStr("R_CreateTitle"), GameTools.GetNumberName(11));
        m_panel.SubTitleTxt.text = string.Format(Mgr.localizationMgr.GetStr("R_CreateDescription"), GameTools.GetNumberName(11));
        eMachineType machineType = MachineModel.GetTypeById(11);
        m_panel.MachineIconImg.sprite = Resources.Load<Sprite>(GameTools.GetMachineTypeIconName(machineType));
        // Takes a clone of the last of the chapter's machines of this type. There must be one, or
        // the index becomes -1 and the lookup throws.
        _machineModel =
            MachineController.Inst().GetMachines(machineType)[
                MachineController.Inst().GetMachines(machineType).Count - 1].Clone();

        Refresh(null);
        AppEntry.Evt.AddListener(Events.RefreshMachineBuild, Refresh);
    }

    /// <summary>
    /// Only one build panel opens at a time; a second call while one exists does nothing.
    /// </summary>
    public static void AddMachineBuildPanel(MachineModel machineModel)
    {
        if (Mgr.uiMgr.Get<MachineBuildPanel>() != null)
        {
            return;
        }

        Mgr.uiMgr.Add<MachineBuildPanel>().InitView(machineModel);
    }

    /// <summary>
    /// The view loads on a later frame and Init runs then; once it has loaded, this runs Init again.
    /// </summary>
    public void InitView(MachineModel machineModel)
    {
        if (m_panel != null)
        {
            Init();
        }
    }

    #region 场景相机移动

    private void ScenceMoveToSelf()
    {
        CameraFoucsTo cameraFoucsTo =
            new CameraFoucsTo(this.confObj.ParentUIConf[0].CameraPos, 6, null);
        cameraFoucsTo.Execute();
    }
    #endregion

    /// <summary>
    /// Reads the type from the model it already holds, so Init must have set that model first. It
    /// takes the last machine of that type again on each call, so the level shown follows builds
    /// made since.
    /// </summary>
    private void Refresh(object[] param)
    {
        _machineModel =
            MachineController.Inst().GetMachines(
                    _machineModel.machineType)
                [MachineController.Inst().GetMachines(_machineModel.machineType).Count - 1].Clone();
        m_panel.CostTxt.text = Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_Lv") + _machineModel.Level;
        // A refused build hides the button whatever the manager's level.
        if (!MachineController.Inst().CheckCanBuild(_machineModel.machineType))
        {
            m_panel.BuildBtn.gameObject.SetActive(false);
            m_panel.CostInfoLygp.SetLayoutAlready();
        }
        else
        {
            // The button shows only when CheckCanBuild passes and the machine type's manager has
            // at least level NeedManagerLv[1]. NeedManagerLv needs at least two entries.
            if (_machineModel.NeedManagerLv[1] > MachineController.Inst().GetManager(_machineModel.machineType).GetLv())
            {
                m_panel.BuildBtn.gameObject.SetActive(false);
                m_panel.CostInfoLygp.SetLayoutAlready();
                m_panel.CostTxt.SetLayoutAlready();
            }
            else
            {
                m_panel.BuildBtn.gameObject.SetActive(true);
            }
        }
    }

    #region 事件

    private void InitEvent()
    {
        // The close button only fires the global CloseButtonCB event; CloseCB listens for it, so
        // that event closes this panel from anywhere while the listener is registered.
        m_panel.CloseBtn.onClick.AddListener(() => AppEntry.Evt.FireEvent(Events.CloseButtonCB));
        AppEntry.Evt.AddListener(Events.CloseButtonCB, CloseCB);
    }


    //查看按钮触发
    private void InspectGuide()
    {
    }

    /// <summary>
    /// Builds from the panel's current model and refreshes at once, so the level text and button
    /// follow the new count. It then tells the machine list a machine was built.
    /// </summary>
    private void BuildBtnCB()
    {
        MachineController.Inst().Build(_machineModel);
        Refresh(null);
        AppEntry.Evt.FireEvent(Events.MachineShareManager, MachinesCom.UpdateUIType.BuildMachine);
    }

    #endregion

    #region 绘制

    private void CloseCB()
    {
        Mgr.uiMgr.Close(this);
    }

    /// <summary>
    /// Undoes the listeners from Init: the close button's clicks and both global events.
    /// </summary>
    private void DestoryEvent()
    {
        m_panel.CloseBtn.onClick.RemoveAllListeners();
        AppEntry.Evt.RemoveListener(Events.CloseButtonCB, CloseCB);
        AppEntry.Evt.RemoveListener(Events.RefreshMachineBuild, Refresh);
    }

    //关闭界面
    public override void Close()
    {
        // Listeners go first, so no event reaches the panel during the close animation.
        DestoryEvent();
        if (_exitCloseCb != null)
        {
            _exitCloseCb();
        }

        activeState = false;
        PririToMain.Instance.StartCoroutine(UpdateCloseAniTween());
        PririToMain.Instance.StartCoroutine(CloseAniEndCB());
    }


    #endregion
}
