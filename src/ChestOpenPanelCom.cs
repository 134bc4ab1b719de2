/*
 * Inspector-set references for the chest-opening view: images, cash title, count text, manager
 * node, chest root, and DOTween animations for the reward node and cash.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChestOpenPanelCom : MonoBehaviour
{
	public Image rootImg;

	public Image BGImg;

	public Text CashTitle;

	public GameObject ManagerNode;

	public Image PropIcon;

	public Image RewardIcon;

	public Text numTxt;

	public Image LightImg;

	public Transform chestRoot;

	public DOTweenAnimation RewardNode;

	public DOTweenAnimation RewardCash;

	private void Awake()
	{
	}
}
