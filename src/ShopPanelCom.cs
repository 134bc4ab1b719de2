/*
 * Holds the Unity references for the shop screen, which ShopPanel gets by casting m_Pro. ShopPanel
 * fills shopNodeList and GiftBagContent, builds tabs on TabComp, and uses TabList and
 * BuyboxScrollRect for guide navigation.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopPanelCom : MonoBehaviour
{
    public Button CloseBtn;

    /// <summary>
    /// Separate from TabComp. InspectGuide sets the index here, while JumpTo builds and resets the
    /// tabs on TabComp.
    /// </summary>
    public UGUITabButton TabList;

    public GameObject ContentPanel;

    /// <summary>
    /// InspectGuide resets this to the top and searches its content for the child at the guide's
    /// index.
    /// </summary>
    public ScrollRect BuyboxScrollRect;

    public UGUIRootListAdapter RootShopList;

    public UGUITabButton TabComp;

    public Text TipsTxt;

    public GameObject TipsTimeText;

    public GameObject HelpBtn;

    public Text TitleTxt;

    public ScrollRect ItemListSRct;

    public RectMask2D VIewprotRMsk;

    public Image VipNodeImg;

    public LayoutGroup ContentLygp;

    public Text VipTitleText;

    public Text HotTitle;

    public Button GetBtn;

    /// <summary>
    /// The pages, one ShopNode row each.
    /// </summary>
    public UGUIListAdapter shopNodeList;

    public Image TipNodeBg;

    public Image HotImg;

    public RectTransform TipNodeRect;

    public RectTransform RootRect;

    public Text TipTitile;

    public Text TipDesc;

    /// <summary>
    /// The gift bags, one GiftBagItem row each.
    /// </summary>
    public UGUIListAdapter GiftBagContent;

    public GameObject OfflineManGobj;

    public Button Extend;

    public Image Sold;

    public Text ManagerDesc;

    public OffLineMan offLineMan;

    public RectTransform MaskRect;

    public RectTransform ItemListRect;

    private void Awake()
    {
    }
}
