/*
 * View references for one mission list entry, set in the Inspector: mission icon and title, reward
 * icon, text and count, a SurpButton get button with its label, and progress bar images, text and
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionItemCom : MonoBehaviour
{
    public Image MissionItemImg;
    public Image MissionIconImg;
    public Text MissionTitleTxt;
    public Text RewardTxt;
    public SurpButton GetBtn;
    public Image MissionProgressImg;
    public Image RewardIconImg;
    public Text BtnTitleTxt;
    public Image MissionBarImg;
    public Text MissionBarTextTxt;
    public Text RewardNumTxt;
    public UGUIProgressBarCom progressBar;
    void Awake()
    {
    }
}
