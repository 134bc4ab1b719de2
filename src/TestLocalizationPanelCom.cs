/*
 * Inspector-assigned widgets for TestLocalizationPanel: background image, exit button, scroll view
 * with vertical layout, and a SelectItem object.
 */
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class TestLocalizationPanelCom : MonoBehaviour
{
	public Image BGImg;

	public Button ExitBtn;

	public ScrollRect scrollRect;

	public VerticalLayoutGroup layoutGroup;

	public GameObject SelectItem;
}
