/*
 * Holds no logic of its own; it only exposes the parts of one workshop node (images, texts,
 * buttons, a progress bar and a layout group) as public fields, which Unity serializes so they can
 * be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkShopNodeCom : MonoBehaviour
{
	public Image WorkShopNodeImg;

	public Image IconImg;

	public Button IconBtn;

	public Text TitleTxt;

	public Text DescTxt;

	public Image CompleterImg;

	public Image SignImg;

	public SurpButton DiscountBtn;

	public SurpButton UpgradeBtn;

	public Button CheckBtn;

	public Image ProgressImg;

	public UGUIProgressBarCom Progress;

	public Button ADBtn;

	public Button SkilBtn;

	public Image CurIconImg;

	public Text CurCostTxt;

	public Text CostTxt;

	public Text UpCostTxt;

	public Image LineImg;

	public Image HotImg;

	public Image BgImg;

	public Image BarImg;

	public LayoutGroup RootLygp;

	public Image LightImg;

	public Text HotTitleTxt;

	public Image ReadyImg;

	public Image WaitingImg;

	public Image CouponImg;

	/// <summary>
	/// These three are typed as GameObject, so each refers to a whole scene object rather than one
	/// component on it.
	/// </summary>
	public GameObject AllButton;

	public GameObject Bottom;

	public GameObject BomUpgrade;
}
