/*
 * Holds the public references to the supermarket build panel's UI: images, texts, ad and purchase
 * buttons, layout groups, a UGUIProgressBarCom and an AliceCom. It has no behaviour of its own;
 * SupermarketBuildPanel reaches it through m_panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class SupermarketBuildPanelCom : MonoBehaviour
{
	public Image rootImg;

	/// <summary>
	/// closeBtn and CloseBtn are separate fields that differ only in case, so each must be assigned
	/// on its own.
	/// </summary>
	public Button closeBtn;

	public Text profitNum;

	public Text customerNum;

	public Text supermarketIncomeNum;

	public Image imgAdvertise;

	/// <summary>
	/// btnAdSpeedUp and ADBtn are two distinct ADBtnCom references, and assigning one does not fill
	/// the other.
	/// </summary>
	public ADBtnCom btnAdSpeedUp;

	public Text txtAdFreshedNum;

	public SurpButton btnBuy;

	public Image fillAmountImg;

	public Text supermarketLvTxt;

	public Image MaskImg;

	public Image BgImg;

	public Text TitleTxt;

	public Button CloseBtn;

	public Image CenterImg;

	public Image AreaImg;

	public Text DescTxt;

	public ADBtnCom ADBtn;

	public Image IconImg;

	public Image ProgressImg;

	public Button BuildBtn;

	public Button AcceptBtn;

	public Image DescBgImg;

	public LayoutGroup RootLygp;

	public Image LightImg;

	public Image BarImg;

	public Text BtnTitleTxt;

	public Text AcceptText;

	public LayoutGroup CostInfoLygp;

	public Text WaitTimeTxt;

	public Image ReadyImg;

	public Image WaitingImg;

	public Image CostIconImg;

	public Text CostTxt;

	public Image RightImg;

	public Image LeftImg;

	public Image LeftCloseImg;

	public Image RightCloseImg;

	public AliceCom Alice;

	/// <summary>
	/// Separate from the ProgressImg and fillAmountImg images above, so it needs its own reference.
	/// </summary>
	public UGUIProgressBarCom progress;
}
