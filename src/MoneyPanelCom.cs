/*
 * Holds inspector-assigned view references for the money panel. MoneyPanel binds ConfirmBtn,
 * CancelBtn and CloseBtn, and each of the three just closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 广告模块按钮组件
/// </summary>
public class MoneyPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image Bg2Img;
    public Text TitleTxt;
    public Text DescTxt;
    public Image IconImg;
    public Image MoneyBgImg;
    public Button CancelBtn;
    public Button ConfirmBtn;
    public Text NumTxt;
    public LayoutGroup RootLygp;
    //动画特效
    public Image LightImg;
    public Image ReadyImg;
    public Image WaitingImg;
    public Button CloseBtn;
    public ADBtnCom ADBtn;

    void Awake()
    {
    }
}
