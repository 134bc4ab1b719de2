/*
 * Inspector-wired view for WorkItemDetailPanel: frame images, title, close button, icon, name,
 * description, stage and addition visuals.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkItemDetailPanelCom : MonoBehaviour
{
    
    public Image BgImg;
    public Text TitleTxt;
    public Button CloseBtn;
    public Image Bg2Img;
    public Image AreaImg;

    public Image IconImg;
    public Text NameTxt;
    public Text DescTxt;
    public Image StageImg;
    public Image AdditionImg;
    public Text AdditionText;
    
}
