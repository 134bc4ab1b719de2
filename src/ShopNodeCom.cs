/*
 * Holds the Unity references for one shop row, which ShopNode fetches in Init. Tips has a child
 * "tips" object and a "tips/Text" label that ShopNode shows and fills.
 */
using UnityEngine;
using UnityEngine.UI;


public class ShopNodeCom : MonoBehaviour
{
    public Image ShopNodeImg;

    public Image TitleBgImg;

    public LayoutGroup ContentLygp;

    /// <summary>
    /// 分类标题
    /// </summary>
    public Text TitleTxt;

    /// <summary>
    /// Content Node列表
    /// </summary>
    public UGUIListAdapter ShopItems;

    public GameObject FirstNode;

    /// <summary>
    /// 第一次购买描述
    /// </summary>
    public Text FirstDesc;

    public GameObject Coupon;

    public Text CouponNum;

    public Button Tips;
}
