/*
 * Holds the Inspector-assigned images, buttons, texts and layout for the helicopter popup,
 * including the ADBtnCom confirm button and the money text; Awake is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelicopterPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image Bg2Img;
    public Text TitleTxt;
    public Image IconImg;
    public Image BodyImg;
    public Image MaskImg;
    public Button CancelBtn;
    public ADBtnCom ConfirmBtn;
    public Text IntroductionTxt;
    public Button CloseBtn;
    public Image LightImg;
    public LayoutGroup RootLygp;
    public Image AreaImg;
    public Image ReadyImg;
    public Image WaitingImg;

    public Image CouponImg;

    public Text MoneyTxt;
    private void Awake()
    {
    }
}
