/*
 * Holds the public UI references for the statistics panel: images, texts, buttons and layout
 * groups for each of its sections, plus number texts grouped under inspector headers. It has no
 * behaviour of its own; StatisticsPanel reaches it through its m_panel field.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class StatisticsPanelCom : MonoBehaviour
{
	public Image RootImg;

	public Image MapListRootImg;

	public Text TitleTxt;

	public Button CloseBtn;

	public Image VerticalImg;

	public Image ClickAreaImg;

	public Image FactoryIncomeImg;

	public Image PotatoFieldImg;

	public Image DebarkersImg;

	public Image MillingLine01Img;

	public Image TitleBgImg;

	public Image MainImg;

	public Image InfoImg;

	public Text FITitleTxt;

	public Image GainPerLogImg;

	public Image PermanentIncomeMulImg;

	public Text PFTitleTxt;

	public Image leftImg;

	public Image topImg;

	public Text DesTxt;

	public Image IconImg;

	public Text numTxt;

	public Image midImg;

	public Image Image1Img;

	public Image Image2Img;

	public Image Image2_Img;

	public Text AreaTxt;

	public Text LumberjacksTxt;

	public Text PlantingTxt;

	public Text TreeTxt;

	public Text HarvestingTxt;

	public Image namebg_YImg;

	public Text nameTxt;

	public Image namebg_GImg;

	public Image HighestImg;

	public Image LeastImg;

	public Image SlideImg;

	/// <summary>
	/// The vertical and horizontal groups are typed concretely, while the four LayoutGroup fields
	/// below accept any layout group subclass.
	/// </summary>
	public VerticalLayoutGroup VerticalLOG;

	public VerticalLayoutGroup MainLOG;

	public HorizontalLayoutGroup RootLOG;

	public HorizontalLayoutGroup TopLOG;

	public LayoutGroup RightLygp;

	public LayoutGroup MoneyLygp;

	public LayoutGroup potatoLygp;

	public LayoutGroup profitLygp;

	public Transform MillingLine;

	[Header("工厂入账 (全部门生效)")]
	public Text FactoryIncomeNum;

	public Text OffLineLimitNum;

	public Text PermanentIncomeMulNum;

	[Header("土地面积 (全部门生效)")]
	public Text AreaNum;

	public Text TrunkNum;

	public Text TransportTruckNum;

	[Header("洗木机数量")]
	public Text WashMahcineSumIncom;

	public Text WashMahcineSumTime;

	/// <summary>
	/// Initialised to an empty list, so it is not null by default before inspector data or code
	/// fills it.
	/// </summary>
	public List<Transform> WashMachines = new List<Transform>();
}
