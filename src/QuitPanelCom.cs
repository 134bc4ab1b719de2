/*
 * Holds a background image, two texts and three buttons, which QuitPanel reaches through m_panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPanelCom : MonoBehaviour
{
	public Image BGImg;

	public Text TitleTxt;

	public Text InfoTxt;

	public Button CloseBtn;

	public Button ConfirmBtn;

	public Button CancelBtn;

	private void Awake()
	{
	}
}
