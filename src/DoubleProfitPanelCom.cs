/*
 * Inspector-set references for the double-profit popup's images, texts, buttons and ad button;
 * DoubleProfitPanel reads only its three buttons.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class DoubleProfitPanelCom : MonoBehaviour
{


    public Image BgImg;
    public Text TitleTxt;
    public Image MainBgImg;
    public Button CloseBtn;
    public Text DesTxt;
    public Image IconBgImg;
    public Button CancelBtn;
    public Button ConfirmBtn;
    public Image LightImg;
    public Image IconImg;
    public Image LightEffectImg;
    public ADBtnCom RewardBtn;
    void Awake()
    {
              
    }
   
}
