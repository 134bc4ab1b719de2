using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Serialized references for one building entry. BuildBtn is a SurpButton, while JumpBtn is a plain
/// Unity Button.
/// </summary>
public class ShowPanelItemCom : MonoBehaviour
{
	public Image ShowPanelItemImg;

	public LayoutGroup CenterLygp;

	public Text TitleTxt;

	public LayoutGroup DescLygp;

	public SurpButton BuildBtn;

	public Image CompleterImg;

	public Image LockImg;

	public Button JumpBtn;

	public Image IconImg;

	public Text BtnTitleTxt;

	public LayoutGroup ButtomLygp;

	public Text ErrorTextTxt;

	public Image LvBgImg;

	public Text InfoTxt;

	public Text LvTxt;

	public UGUIListAdapter DescList;

	/// <summary>
	/// The manager node's object: a ManagerNode is a list cell set up on it, not a component.
	/// </summary>
	public GameObject managerNode;

	public DOTweenAnimation TwinkleTween;

	private void Awake()
	{
	}
}
