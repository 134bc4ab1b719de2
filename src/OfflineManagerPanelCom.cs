/*
 * Holds inspector-set scene references for a dialog with close, buy and cancel buttons; it carries
 * no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class OfflineManagerPanelCom : MonoBehaviour
{
	public Image bgImg;

	public Button CloseBtn;

	public Text TitleTxt;

	public Image IconImg;

	public Text DescTxt;

	public Image TipBgImg;

	public Text TipTxt;

	public Button BuyBtn;

	public Text BtnTitleTxt;

	public Text CostTxt;

	public Button CancelBtn;

	public ScaleBtn ScaleBtn;
}
