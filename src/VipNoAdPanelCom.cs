/*
 * Inspector-wired view for VipNoAdPanel: background and bag images, close and get buttons, a
 * title, description and hot texts, and two cost texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipNoAdPanelCom : MonoBehaviour
{
    
    public Image VipNoAdPanelImg;
    public Image BagImg;
    public Button CloseBtn;

    public Text TitleTxt;
    public Image LeftImg;
    public Image RightImg;
    public Button GetBtn;
    public Text DescTxt;
    public Image HotImg;
    /// <summary>
    /// Six fixed description slots, so another line needs a new field wired in the inspector.
    /// </summary>
    public Text ItemDesc1Txt;
    public Text ItemDesc2Txt;
    public Text ItemDesc3Txt;
    public Text ItemDesc4Txt;
    public Text ItemDesc5Txt;
    public Text ItemDesc6Txt;
    public Image TalkImg;
    public Text CurCostTxt;
    public Text CostTxt;
    public Text HotTitleTxt;
    public Text LineTxt;

    
}
