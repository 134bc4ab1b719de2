using PririTo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only references set in the inspector. Unity serializes these public fields by name, so
/// renaming one drops the assignment stored in the prefab.
/// </summary>
public class SupermarketBuildPanelCom : MonoBehaviour
{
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

	public UGUIProgressBarCom progress;
}
