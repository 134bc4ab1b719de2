/*
 * Collects the parts of a shop box entry: background, icon, cost and flash images, title texts,
 * the tips and get buttons, a rewarded-ad button, a red point marker, a hot badge and a DOTween
 * scale animation.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoxItemCom : MonoBehaviour
{
    public Image BoxItemImg;
    public Image TopBgImg;
    public LayoutGroup TopLygp;
    public Image PropIconImg;
    public ADBtnCom RewardBtn;
    public Button TipsBtn;
    public Button GetBtn;
    public Image CostIconImg;
    public Text TitleTxt;
    public Image NotReadyImg;
    public LayoutGroup RootLygp;
    public Image FlashImg;
    public Image IconImg;

    public Image LightImg;//动画

    public Image GetBtnIcon;
    public Text GetBtnText;
    public RedPointCom redPointCom;

    public TextMeshProUGUI ExtTitle;//需要替换字体的标题（土耳其文）

    //Hot
    public GameObject HotImg;
    public Text HotTitle;

    public DOTweenAnimation ScaleTween;
    void Awake()
    {
 
    }
 
}
