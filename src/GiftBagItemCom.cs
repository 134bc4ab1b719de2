/*
 * Holds the inspector-set widgets of one gift-bag entry, which GiftBagItem fetches with
 * GetComponent and fills; RewardContent is the nested reward list, and Awake does nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GiftBagItemCom : MonoBehaviour
{
    public Image GiftBagItemImg;
    public Image TopBgImg;
    public Text TitleTxt;
    public Image PropIconBgImg;
    public Image HotImg;
    public LayoutGroup PropItem2Lygp;
    public Image ContentImg;
    public Image SoldImg;
    public Button GetBtn;
    public Button TipsBtn;
    public Image PropIconImg;
    public Text HotTitleTxt;
    public Image IconImg;
    public Text ItemNumTxt;
    public Text BtntextTxt;
    public UGUIListAdapter RewardContent;
    public ParticleSystemRenderer StarShine;
    public DOTweenAnimation ScaleTween;
    void Awake()
    {

    }
}
