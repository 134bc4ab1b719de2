/*
 * Holds the panel's images, texts and three buttons, which ADPanel reaches through its m_panel
 * field.
 */
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ADPanelCom : MonoBehaviour
{
	public Image RootImg;

	public Text TitleTxt;

	public Button RewardBtn;

	public Button NoBtn;

	public Button CloseBtn;

	public Image IconImg;

	public Image NotReadyImg;

	public Text NoBtnTxt;

	public Image FlashImg;

	public Image LightImg;

	private void Awake()
	{
	}
}
