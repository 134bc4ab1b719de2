/*
 * Inspector-wired view for the VIP panel, held by VIPPanel in m_panel: backgrounds, title, icon,
 * description, cancel and close buttons, an ADBtnCom confirm with money text, and a no-ad group.
 */
using UnityEngine;
using UnityEngine.UI;

public class VIPPanelCom : MonoBehaviour
{
    
    public Image BgImg;
    public Image Bg2Img;
    public Text TitleTxt;
    public Image IconImg;
    public Image BodyImg;
    public Image MaskImg;
    public Text DescTxt;

    public Button CancelBtn;
    public Text CancelText;

    public Image LightImg;
    public Image MoneyImg;
    public Button CloseBtn;
    
    public ADBtnCom ConfirmBtn;
    public Text moneyTxt;

    
    public GameObject NoAdRoot;
    public Button GetNoAdBtn;

    
}
