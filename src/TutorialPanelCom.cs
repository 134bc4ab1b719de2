/*
 * Holds the tutorial view's scene references. On Awake it takes the mask material from the
 * background image, hides the continue button and finds or adds an EventPermeate on the
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialPanelCom : MonoBehaviour
{
	private void Awake()
	{
		this.MaskMaterial = this.BGImg.material;
		this.TapToContinueBtn.gameObject.SetActive(false);
		this.EventPermeate = this.BGImg.GetComponent<EventPermeate>();
		if (this.EventPermeate == null)
		{
			this.EventPermeate = this.BGImg.gameObject.AddComponent<EventPermeate>();
		}
	}

	public Image BGImg;

	public OutPutText InfoTxt;

	public Material MaskMaterial;

	public GameObject TalkContainer;

	public Button TapToContinueBtn;

	public GameObject HandGo;

	public EventPermeate EventPermeate;
}
