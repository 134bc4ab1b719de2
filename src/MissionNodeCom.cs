using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// Home-screen node that shows the lowest-priority mission not yet completed (its reward taken), and
/// hides itself once none is left.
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
        // With no completed mission, no click or update listeners are registered, so the node
        // stays static.
        if (!DataStatic.player.playerInfo.currentMissions.Exists(e => e.IsGet)) {
            return;
        }

        InitEvent();
        UpdateInfo(null);
    }

    private void InitEvent() {
        MissionNodeBtn.onClick.AddListener(MissionNodeBtnCB);
        AppEntry.Evt.AddListener(Events.UpdateMissionNodeShow, UpdateInfo);
    }

    private void UpdateInfo(object[] param) {
        if (_missions == null) {
            _missions = Mgr.protoMgr.GetData().m_MissionData.ConvertAll(e => new MissionModel(e));
            // Sorted once and cached, in ascending priority, so the scan below picks the smallest
            // priority value first.
            _missions.Sort((a, b) => { return a.priority - b.priority; });
        }
       
        MissionModel showMisson = null;
        foreach (var item in _missions) {
            if (!item.IsGet) {
                showMisson = item;
                break;
            }
        }

        // Every mission is completed, so the node is hidden.
        if (showMisson == null) {
            gameObject.SetActive(false);
            return;
        }
        // The mission MissionPanel opens at: the list finds it by the same rule.
        showMission = showMisson;
        MissionIconImg.sprite = Mgr.assetMgr.LoadFromResource<Sprite>(eAssetType.Texture, showMisson.iconSpName);
        string curProgress = showMisson.CurrentValue.ToString();
        MissionBar.SetProgress((float)showMisson.CurrentValue / (float)showMisson.MaxValue, MissionBar.animType, curProgress);
    }

    private void MissionNodeBtnCB() {
        Mgr.uiMgr.Add<MissionPanel>();
    }

    public void OnDestroy() {
        AppEntry.Evt.RemoveListener(Events.UpdateMissionNodeShow, UpdateInfo);

    }
}
