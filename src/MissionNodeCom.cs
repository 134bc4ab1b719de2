using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using IGCore;
/// <summary>
/// Home-screen node that shows the lowest-priority mission not yet in CompletedMissions, and hides
/// itself once none is left.
/// </summary>
public class MissionNodeCom : MonoBehaviour
{
    public UGUIProgressBarCom MissionBar;
    public Button MissionNodeBtn;
    public Image MissionIconImg;
    public Image MissionCompleterImg;
    public Mask MissionBgBarMask;
    private List<MissionModel> _missions;
    private MissionModel showMission;
    // Start is called before the first frame update
    public void Start()
    {
        Init();
    }

    private void Init() {
        // With no entries in CompletedMissions, no click or update listeners are registered, so
        // the node stays static.
        if (AnalyticsMana.Instance.CompletedMissions.Count <= 0) {
            return;
        }

        InitEvent();
    }

    private void InitEvent() {
        MissionNodeBtn.onClick.AddListener(MissionNodeBtnCB);
        MessageMan.Instance.AddMessageListener(MessageID.UpdateMissionNodeShow, UpdateInfo);
    }

    private void UpdateInfo(object[] param) {
        if (_missions == null) {
            _missions = ConfigMan.Instance.LevelMissionCfg.GetAllMissionInfos();
            // Sorted once and cached, in ascending priority, so the scan below picks the smallest
            // priority value first.
            _missions.Sort((a, b) => { return a.priority - b.priority; });
        }
       
        MissionModel showMisson = null;
        foreach (var item in _missions) {
            if (!AnalyticsMana.Instance.CompletedMissions.ContainsKey(item.id)) {
                showMisson = item;
                break;
            }
        }

        // Every mission is completed, so the node is hidden.
        if (showMisson == null) {
            gameObject.SetActive(false);
            return;
        }
        // Kept for the click handler, which opens MissionPanel at this mission.
        showMission = showMisson;
        MissionIconImg.sprite = IGResSys.GetIGResSys().GetSprite(showMisson.iconSpName);
        string curProgress = AnalyticsMana.Instance.CompletedMissions[showMisson.id].ToString();
        MissionBar.SetProgress((float)AnalyticsMana.Instance.CompletedMissions[showMisson.id] / showMisson.targetValue, curProgress);
    }

    private void MissionNodeBtnCB() {
        UIMan.Instance.Show(UIID.MissionPanel, showMission.id);
    }

    public void OnDestroy() {
        MessageMan.Instance.RemoveMessageListener(MessageID.UpdateMissionNodeShow, UpdateInfo);

    }
}
