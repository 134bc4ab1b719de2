/*
 * Holds inspector-assigned view references for the no-ad panel, whose buttons NoadPanel binds to
 * its cancel and no-ad handlers.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 去广告模块按钮组件
/// </summary>
public class NoadPanelCom : MonoBehaviour
{
    public Image BgImg;
    public Image Bg2Img;
    public Text TitleTxt;
    public Text DescTxt;
    public Image IconImg;
    public Button CancelBtn;
    public Button LearnMoreBtn;
    public Button CloseBtn;
    //动画特效
    public Image LightImg;
    public Image AreaImg;

    void Awake()
    {
        
    }

}
