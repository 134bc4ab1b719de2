/*
 * Shows every mission in one scrolling list, sorted by ascending priority and scrolled to the
 * first mission whose IsGet is false. If no current mission is marked IsGet, the list stays empty.
 * While the panel is open, a MissionPanelJump event carrying a mission id scrolls the list to that
 * mission. Opening logs LaunchEnterShop, the close button logs LaunchLeaveShop, and Close removes
 * both event listeners before the base close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using PririTo;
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

    public override void Init()
    {
        customMono = true;
        InitView();
        InitEvent();
    }

    private void InitView()
    {
        Mgr.analyMgr.LaunchEnterShop();
        // When this returns early, missions stays null.
        if(!DataStatic.player.playerInfo.currentMissions.Exists(e => e.IsGet)) {
            return;
        }
        if (missions == null)
        {
            missions = Mgr.protoMgr.GetData().m_MissionData.ConvertAll(e => new MissionModel(e));
            // The subtraction comparer sorts ascending, so priorities 3 and 1 give 3 - 1 = 2 and
            // the priority-1 mission comes first.
            missions.Sort((a, b) => { return a.priority - b.priority; });
        }
        // Stays 0 when every mission is IsGet, so the list then opens at the top.
        int showMissionIndex = 0;
        for (int i = 0; i < missions.Count; i++) { 
            if (!missions[i].IsGet) {
                showMissionIndex = i;
                break;
            }
        }

        m_panel.MissionList.AddItems(missions);
        m_panel.MissionList.SetScrollPosition(showMissionIndex);
    }

    private void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.UpdateMission, UpdateMission);
        AppEntry.Evt.AddListener(Events.MissionPanelJump, JumpToPanel);
        m_panel.CloseBtn.onClick.AddListener(CloseBtnCB);


    }

    private void UpdateMission(object[] param)
    {

    }
    private void JumpToPanel(object[] param)
    {
        // With no completed mission the list was never filled.
        if (param.Length <= 0 || missions == null)
            return;

        // param[0] must be a boxed int, or unboxing throws InvalidCastException.
        int id = (int)param[0];
        // With no mission of that id, FindIndex gives -1, and that value goes to SetScrollPosition
        // as it is.
        int index = missions.FindIndex(e => { return e.Id == id; });
        m_panel.MissionList.SetScrollPosition(index);
    }

    private void CloseBtnCB()
    {
        Mgr.uiMgr.Close<MissionPanel>();
        Mgr.analyMgr.LaunchLeaveShop();

    }

    private void DestroyEvent()
    {
        AppEntry.Evt.RemoveListener(Events.UpdateMission, UpdateMission);
        AppEntry.Evt.RemoveListener(Events.MissionPanelJump, JumpToPanel);
    }

    public override void Close()
    {
        // Listeners are removed before base.Close so no message reaches a closed panel. The view
        // is destroyed after this by Mgr.uiMgr.
        DestroyEvent();
        base.Close();
    }
}
