using System;
using System.Numerics;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Popup for building a machine of the type given by MachineModel.GetTypeById(11). It shows the
/// level the new machine would have and hides the build button when building is not allowed.
/// </summary>
public class MachineBuildPanel : UIObject
{
    public MachineBuildPanelCom m_panel;
    private MachineModel _machineModel;
    private GuideModel guideModel;
    public MachineBuildPanel() : base(UIType.MachineBuildPanel)
    {
    }

    public override void Init()
    {
        base.Init();
        // Listeners are cleared before adding, so calling Init again does not stack a second
        // BuildBtnCB on the button.
        m_panel.BuildBtn.onClick.RemoveAllListeners();
        m_panel.BuildBtn.onClick.AddListener(BuildBtnCB);
        m_panel.BtnTitleTxt.text = InternationalManager.Localize("R_CreateBtn", GameTools.GetNumberName(11));
        m_panel.TitleTxt.text = InternationalManager.Localize("R_CreateTitle", GameTools.GetNumberName(11));
        m_panel.SubTitleTxt.text = InternationalManager.Localize("R_CreateDescription", GameTools.GetNumberName(11));
        MachineType machineType = MachineModel.GetTypeById(11);
        m_panel.MachineIconImg.SetSpriteByName(GameTools.GetMachineTypeIconName(machineType));
        // Takes a clone of the last entry in this type's SystemMachines list. The list must not be
        // empty, or the index becomes -1 and the lookup throws.
        _machineModel =
            DataManager.Instance.model.machineInfo.SystemMachines[machineType][
                DataManager.Instance.model.machineInfo.SystemMachines[machineType].Count - 1].Clone();

        Refresh(null);
        // The handler added here is removed in DestoryEvent, which Close calls first.
        EventManager.AddEventHandle((int) UIEventEnum.RefreshMachineBuild, Refresh);
    }

    public static void AddMachineBuildPanel(MachineModel machineModel)
    {
        // Only one build panel at a time; a request while one is active is ignored.
        if (GameTools.CheckPanelIsActive(UIType.MachineBuildPanel))
        {
            return;
        }
        
        MachineBuildPanel panel = new MachineBuildPanel();
        panel.AddToManager();

        panel.InitView(machineModel);
    }

    public void InitView(MachineModel machineModel)
    {
        Init();
    }

    #region 场景相机移动

    private void ScenceMoveToSelf()
    {
        CameraFoucsTo cameraFoucsTo =
            new CameraFoucsTo(this.confObj.ParentUIConf[0].CameraPos, 6, null);
        cameraFoucsTo.Execute();
    }
    #endregion

    private void Refresh(object param)
    {
        // Re-reads the last list entry on every refresh, so the level shown follows the list after
        // a Build or a RefreshMachineBuild event.
        _machineModel =
            DataManager.Instance.model.machineInfo.SystemMachines[
                    _machineModel.machineType]
                [DataManager.Instance.model.machineInfo.SystemMachines[_machineModel.machineType].Count - 1].Clone();
        m_panel.CostTxt.text = InternationalManager.Localize("UI_Panel_Machines_List_Lv") + _machineModel.Level;
        if (!MachineController.Inst().CheckCanBuild(_machineModel.machineType))
        {
            m_panel.BuildBtn.gameObject.SetActive(false);
            m_panel.CostInfoLygp.SetLayoutAlready();
        }
        else
        {
            // The button shows only when CheckCanBuild passes and NeedManagerLv[1] exactly equals
            // the calculate manager's level. NeedManagerLv needs at least two entries.
            if (_machineModel.NeedManagerLv[1] != DataManager.Instance.model.managerInfo.CalculateManager.Level)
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
        EventManager.AddListener(m_panel.CloseBtn.gameObject,EventTriggerType.PointerDown,null);
        EventManager.AddEventHandle((int) UIEventEnum.CloseButtonCB,CloseCB);
    }


    //查看按钮触发
    private void InspectGuide()
    {
    }

    private void BuildBtnCB()
    {
        MachineController.Inst().Build(_machineModel);
        // Refresh runs right after Build so the button state reflects the new last entry, and the
        // event then lets the machine list redraw.
        Refresh(null);
        EventManager.SendEvent((int) UIEventEnum.MachineShareManager, MachinesCom.UpdateUIType.BuildMachine);
    }

    #endregion

    #region 绘制

    private void CloseCB()
    {
        Close();
    }

    private void DestoryEvent()
    {
        EventManager.RemoveListener(m_panel.BuildBtn.gameObject, EventTriggerType.PointerDown);
        EventManager.RemoveListener(m_panel.BuildBtn.gameObject, EventTriggerType.PointerUp);
        EventManager.RemoveListener(m_panel.CloseBtn.gameObject, EventTriggerType.PointerDown);
        EventManager.RemEventHandle((int) UIEventEnum.CloseButtonCB, CloseCB);
        EventManager.RemEventHandle((int) UIEventEnum.RefreshMachineBuild, Refresh);
    }

    //关闭界面
    public override void Close()
    {
        // Handlers go away before the exit callback and the close coroutines start, so no refresh
        // or close event reaches a panel that is closing.
        DestoryEvent();
        if (_exitCloseCb != null)
        {
            _exitCloseCb();
        }

        m_isOpend = false;
        PririToMain.Instance.StartCoroutine(UpdateCloseAniTween());
        PririToMain.Instance.StartCoroutine(CloseAniEndCB());
    }


    #endregion
}
