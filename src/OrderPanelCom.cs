/*
 * Holds the scene references for the order screen. OrderPanel writes the title, description and
 * picture, lists bag props in PropList, refreshes AutoOrderList, binds CloseBtn, DemPassBtn and
 * AdPassBtn, and drives its own order row through OrderItem. On Awake the transform is passed to
 * Paint.RemoveComponents and ItemOperateGovernment.RemovePartText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class OrderPanelCom : MonoBehaviour
{
    public RawImage OrderPanelRImg;

    public Text TitleTxt;
    public Button CloseBtn;
    public Image TopImg;
    public LayoutGroup BottomLygp;

    public Text AllNumsTxt;
    public LayoutGroup MoneyNodeLygp;
    public LayoutGroup NewOrderLygp;
    public LayoutGroup ContentLygp;

    public Text MoneyTxt;
    public Image IconImg;
    public Text MoneyNumTxt;


    public Image NewOrderItemImg;

    public Image NewOrderNodeImg;
    public Text NewOrderNodeTxt;
    public ScrollRect ScrollRectSRct;
    public RectMask2D ViewPortRMsk;

    public LayoutGroup InfosLygp;
    public Image HeadIconImg;

    //方向按钮
    public Image LefttBtnImg;
    public Image RightBtnImg;

    public Image DescBgImg;
    public Button DemPassBtn;
    public ADBtnCom AdPassBtn;

    public LayoutElement TargetLyel;
    public LayoutElement ValueLyel;
    public LayoutElement ProgressLyel;

    public Button RewardBtn;
    public Button CancelBtn;

    public Text WaitTimeTxt;
    public Text DescTxt;
    public Text CostTextTxt;

    public Image NotReadyImg;
    public Text TipsTxt;

    public Image BarImg;

    public LayoutGroup RootLygp;
    public Image FlashImg;
    public Image LightImg; 
    /// <summary>
    /// Rows here are the bag props with a count above zero; OrderPanel adds them, removes them by
    /// index and refreshes them.
    /// </summary>
    public UGUIListAdapter PropList;
    public UGUIListAdapter AutoOrderList;

    /// <summary>
    /// Skipped when the screen's order is passed with gems or an advertisement.
    /// </summary>
    public AliceCom Alice;

    /// <summary>
    /// The view that OwnOrderItem is built on.
    /// </summary>
    public OrderItemCom OrderItem;

    private void Awake()
    {
        Paint.RemoveComponents(transform);
        ItemOperateGovernment.RemovePartText(transform);
    }
}
