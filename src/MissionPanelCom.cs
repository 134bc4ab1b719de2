/*
 * Holds inspector-assigned view references for the mission panel; MissionPanel uses CloseBtn and
 * the MissionList adapter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 任务面板View组件
/// </summary>
public class MissionPanelCom : MonoBehaviour
{
    public Button CloseBtn;
    public Text TitleTxt;
    public Image ScrollRectImg;
    public RectMask2D ViewPortRMsk;
    public LayoutGroup ContentLygp;
    public UGUIListAdapter MissionList;

    void Awake()
    {
        
    }
}
