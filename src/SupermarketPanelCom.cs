/*
 * Holds references to the supermarket panel's UI widgets: buttons, texts, images, layout groups,
 * list adapters and two game objects. Unity serializes these public fields, so they are set on the
 * prefab or in the scene, and any left unassigned stays null. It has no logic of its own;
 * SupermarketPanel reaches these widgets through its m_panel field.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class SupermarketPanelCom : MonoBehaviour
{
	public Button MaskBtn;

	public Button CloseBtn;

	public Image CloseBtnImg;

	public Text TitleTxt;

	public ScrollRect ScrollRectSRct;

	public LayoutGroup ManagerContentLygp;

	public Image SaleImg;

	public Image StockImg;

	public Image MaxImg;

	public Image InHandingImg;

	public Image CapacityImg;

	public Image BonusImg;

	public RectMask2D ViewportRMsk;

	public Button ManagerNodeBtn;

	public LayoutGroup CapacityContentLygp;

	public LayoutGroup ContentLygp;

	public LayoutElement BottomLyel;

	public LayoutGroup PropItem2Lygp;

	public Image MenuNodeImg;

	public Image SelectImg;

	public Image LevelImg;

	public Image AddInfoBgImg;

	public Image RedPointImg;

	public Image ProgressBgImg;

	public Button UnLockBtn;

	public Text TipsTxt;

	public Image IconImg;

	public Text ItemNumTxt;

	public Text DescTxt;

	public LayoutGroup ItemContentLygp;

	public Button GetGemBtn;

	public Button Btn;

	public Text LevelTextTxt;

	public LayoutGroup AddInfoLygp;

	public Image ProgressBarImg;

	public Image LvUpIconImg;

	public LayoutGroup CostItemLygp;

	public Text BtnTitleTxt;

	public UGUIListAdapter CapacityContent;

	public Text BonusText;

	public Image BonusBar;

	public UGUIListAdapter ManagerNode;

	public UGUIListAdapter MenueContent;

	/// <summary>
	/// Open and InHanding are held as GameObject rather than as a component, so only object-level
	/// operations such as SetActive apply without a GetComponent call.
	/// </summary>
	public GameObject Open;

	public GameObject InHanding;
}
