using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PririTo;
using IGCore;
/// <summary>
/// 任务面板
/// </summary>
public class MissionPanel : UIObject
{

    public MissionPanelCom m_panel;
    private List<MissionModel> missions;

    public MissionPanel()
    {
        InitConfig("MissionPanel");
    }

    /// <summary>
    /// Builds the mission list once, then wires the close button and the message listeners.
    /// </summary>
    public override void Init()
    {
        customMono = true;
        InitView();
        InitEvent();
    }

    private void InitView()
    {
        // Paired with LaunchLeaveShop in CloseBtnCB. It runs before the early return, so the pair
        // holds even when the list is empty.
        GamePlayEvent.LaunchEnterShop();
        if(AnalyticsMana.Instance.CompletedMissions.Count <= 0) {
            return;
        }
        if (missions == null)
        {
            missions = ConfigMan.Instance.LevelMissionCfg.GetAllMissionInfos();
            missions.Sort((a, b) => { return a.priority - b.priority; });
        }
        // Stays 0 when every mission is completed, so the list opens at the top.
        int showMissionIndex = 0;
        for (int i = 0; i < missions.Count; i++) { 
            if (!AnalyticsMana.Instance.CompletedMissions.ContainsKey(missions[i].id)) {
                showMissionIndex = i;
                break;
            }
        }

        // Items are added before scrolling so the index refers to a populated list.
        m_panel.MissionList.AddItems(missions);
        m_panel.MissionList.SetScrllPosition(showMissionIndex);
    }

    private void InitEvent()
    {
        MessageMan.Instance.AddMessageListener(MessageID.UpdateMissionUI, UpdateMission);
        MessageMan.Instance.AddMessageListener(MessageID.MissionPanelJump, JumpToPanel);
        m_panel.CloseBtn.onClick.AddListener(CloseBtnCB);


    }

    private void UpdateMission(object param = null)
    {

    }
    private void JumpToPanel(object[] param)
    {
        if (param.Length <= 0)
            return;

        int id = (int)param[0];
        // FindIndex gives -1 when the id is not in the list, and that value goes straight to the
        // scroll call.
        int index = missions.FindIndex(e => { return e.id == id; });
        m_panel.MissionList.SetScrllPosition(index);
    }

    private void CloseBtnCB()
    {
        UIMan.Instance.Close(UIID.MissionPanel);
        GamePlayEvent.LaunchLeaveShop();

    }

    private void DestroyEvent()
    {
        MessageMan.Instance.RemoveMessageListener(MessageID.UpdateMissionUI, UpdateMission);
        MessageMan.Instance.RemoveMessageListener(MessageID.MissionPanelJump, JumpToPanel);
    }

    public override void Close()
    {
        // Listeners are removed before base.Close so no message reaches a closed panel.
        DestroyEvent();
        GUIMan.Instance.RemoveItem(GUITypeID.MissionPanelUI);//删除GUI上的组件
        base.Close();
    }
}
