/*
 * A plain holder of public Unity UI references for the slot machine panel. It has no behaviour of
 * its own, so its values are set from outside, such as in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotMachinePanelCom : MonoBehaviour
{
	public Image BgImg;

	public Image TitleBgImg;

	/// <summary>
	/// FreeBtn is an ADBtnCom while CostBtn is a SurpButton, so the two buttons are driven through
	/// different component types.
	/// </summary>
	public ADBtnCom FreeBtn;

	public SurpButton CostBtn;

	public Button CloseBtn;

	public Text TitleTxt;

	public Image manualImg;

	public GameObject handle;

	public Image rewardTempImg;

	public Image lightImg;

	public Image tempImg;

	public Image equalImg;

	public Image resultImg;

	public GameObject rewardList_left;

	public GameObject rewardList_right;

	public GameObject rewardList_center;

	public GameObject lightGroup1;

	public GameObject lightGroup2;
}
