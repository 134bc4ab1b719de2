/*
 * Holds the inspector-set scene references that OfflinePanel drives; it has no logic. OfflinePanel
 * writes the formatted reward into MoneyNumTxt and hooks continueBtn and CloseBtn to the same
 * close handler.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class OfflinePanelCom : MonoBehaviour
{
	public Image BgImg;

	public Text TitleTxt;

	public Button CloseBtn;

	public LayoutGroup BottomLygp;

	public Image TopImg;

	public LayoutGroup NewOrderLygp;

	public LayoutElement TitleNodeLyel;

	public Image NewOrderNodeImg;

	public LayoutGroup ContentLygp;

	public Button DemPassBtn;

	public ADBtnCom AdPassBtn;

	public Image DescBgImg;

	public Text MoneyDesTxt;

	public Image IconImg;

	public Text CostTextTxt;

	public Image NotReadyImg;

	public Text WaitTimeTxt;

	public Text DescTxt;

	public Text MoneyNumTxt;

	public LayoutGroup RootLygp;

	public Image FlashImg;

	public Image LightImg;

	/// <summary>
	/// Pressing it closes the panel the same way CloseBtn does.
	/// </summary>
	public Button continueBtn;

	public Button ExtendBtn;

	public Text ManagerDesc;

	public GameObject OffLineManager;

	public Image Sold;

	public AliceCom Alice;

	public OffLineMan OffLineM;
}
