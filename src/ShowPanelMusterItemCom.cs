/*
 * MonoBehaviour holding the images, layout pieces, title text, nested list adapter and DOTween
 * animation used by the muster list cell.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ShowPanelMusterItemCom : MonoBehaviour
{
	public Image VechicleItemImg;

	public LayoutElement TopLyel;

	public LayoutGroup ContentLygp;

	public Image TitleImg;

	public Text TitleTxt;

	public UGUIListAdapter Content;

	public DOTweenAnimation TwinkleTween;

	private void Awake()
	{
	}
}
