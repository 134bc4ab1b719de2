/*
 * A MonoBehaviour that exposes the workshop item panel's images, texts, close button, layout group
 * and three list adapters as public fields for another class to drive.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkItemPanelCom : MonoBehaviour
{
	public Image BgImg;

	public Text TitleTxt;

	public Image CloseBtnImg;

	public Button CloseBtn;

	public LayoutGroup NodesLygp;

	public Image AreaImg;

	public Image TotalBonusImg;

	public Image FactionUpgradesImg;

	public Image SouvenirImg;

	public Image ContentImg;

	public Image TitleBgImg;

	public Image UnlockBgImg;

	public Text FactionItemUnlockTxt;

	public Text SouvenirUnlockTxt;

	/// <summary>
	/// Unity serializes public fields on a MonoBehaviour, so these adapter references can be
	/// assigned in the Inspector.
	/// </summary>
	public UGUIListAdapter AdditionContent;

	public UGUIListAdapter FactionContent;

	public UGUIListAdapter SouvenirContent;
}
