/*
 * A MonoBehaviour that lists the build panel's UI references: images, texts, close, build and
 * accept buttons, layout groups, an ADBtnCom, an AliceCom and a progress bar.
 */
using UnityEngine.UI;
using UnityEngine;

public class WorkShopBuildPanelCom : MonoBehaviour
{
	public Image MaskImg;

	public Image BgImg;

	public Text TitleTxt;

	public Button CloseBtn;

	public Image CenterImg;

	public Image AreaImg;

	public Text DescTxt;

	public Image IconImg;

	public Image ProgressImg;

	public ADBtnCom ADBtn;

	public Button BuildBtn;

	public Button AcceptBtn;

	public Image DescBgImg;

	public Image BarImg;

	public LayoutGroup RootLygp;

	public Image LightImg;

	public Text BtnTitleTxt;

	public LayoutGroup CostInfoLygp;

	public Image ReadyImg;

	public Image WaitingImg;

	public Image CouponImg;

	public Image CostIconImg;

	public Text CostTxt;

	public Image RightImg;

	public Image LeftImg;

	public Image LeftCloseImg;

	public Image RightCloseImg;

	public Text AcceptText;

	public AliceCom Alice;

	/// <summary>
	/// This field is a separate UGUIProgressBarCom component and is distinct from the ProgressImg
	/// image above.
	/// </summary>
	public UGUIProgressBarCom progress;
}
