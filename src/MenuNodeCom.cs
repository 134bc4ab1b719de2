/*
 * View references for one menu list entry, set in the Inspector: an icon, title and description
 * texts, and the gem, main and cancel buttons. It also holds layout groups for property and cost
 * items, a nested list adapter, and a progress bar with its production label and icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuNodeCom : MonoBehaviour
{
    public Image MenuNodeImg;
    public Image IconImg;
    public Text TitleTxt;
    public Text DescTxt;
    public LayoutGroup ItemContentLygp;
    public Button GetGemBtn;
    public SurpButton Btn;
    public LayoutGroup PropItem2Lygp;
    public LayoutGroup CostItemLygp;
    public Text ItemNum;
    public Text BtnTitleTxt;
    public Text ItemNumTxt;
    public UGUIListAdapter Content;
    public UGUIProgressBarCom Progress;
    public Text ProduceText;
    public Image ProduceIcon;
    public Button CancelBtn;

    void Awake()
    {
    }

}
