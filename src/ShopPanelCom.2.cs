using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View component for the shop screen. Its public fields are serialized by Unity, so they can be
/// linked in the Inspector instead of being looked up in code.
/// </summary>
public class ShopPanelCom : MonoBehaviour
{
	public Button CloseBtn;

	public Text TitleTxt;

	public ScrollRect ItemListSRct;

	public RectMask2D VIewprotRMsk;

	public Image VipNodeImg;

	public LayoutGroup ContentLygp;

	public Text VipTitleText;

	public Text HotTitle;

	public Button GetBtn;

	public UGUIListAdapter shopNodeList;

	public Image TipNodeBg;

	public Image HotImg;

	public RectTransform TipNodeRect;

	public RectTransform RootRect;

	public Text TipTitile;

	public Text TipDesc;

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
