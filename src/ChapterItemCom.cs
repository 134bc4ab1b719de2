/*
 * Holds inspector-set UI references for one chapter entry: texts, images, build and reward
 * buttons, marker objects, a machine-icon list adapter, a selection tween and a red-point
 * component.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ChapterItemCom : MonoBehaviour
{
	public Image BgImg;

	public Text NameTxt;

	public Text IntroductionTxt;

	public Image PluginImg;

	public Text PluginText;

	public Button BuildBtn;

	public Text MoneyText;

	public Text StarText;

	public Button GetReward;

	public GameObject Here;

	public GameObject NewIcon;

	public Image ChapterCardImg;

	public GameObject ChapterCardPass;

	public Image MoneyIconImg;

	public Image TipImg;

	public Image StarIconImg;

	public UGUIListAdapter MachineIcon;

	public DOTweenAnimation SelectTween;

	public RedPointCom redPointCom;

	private void Awake()
	{
	}
}
