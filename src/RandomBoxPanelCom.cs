/*
 * Holds the inspector references RandomBoxPanel uses. listAdapter and listScroll carry the item
 * list and its stops, ContentLygp's left padding changes per spin, and LightImg and
 * ConfettiBlastRainbow carry the reveal effects.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomBoxPanelCom : MonoBehaviour
{
    public Image bgImg;
    public Image TitleBgImg;
    public LayoutGroup ContentLygp;
    public Button SpinBtn;
    public Text TitleTxt;
    public Image TopImg;
    public Image BottomImg;
    public Image ArrowImg;
    public Text BtnTitleTxt;
    public Image DiamondImg;
    public Image Diamond1Img;
    public Image Diamond2Img;
    public Image Diamond3Img;
    public Image Diamond4Img;
    public LayoutGroup ScrollLimiterRectLygp;
    public UGUIListAdapter listAdapter;
    public ScrollLimiterList listScroll;
    public Transform LightImg;
    public Transform ConfettiBlastRainbow;

    private void Awake()
    {

    }
}
