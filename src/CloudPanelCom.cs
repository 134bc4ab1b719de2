/*
 * Inspector-set references for the cloud transition view: background, cloud images and objects,
 * loading text, and the chapter name, card, plugin and chest objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanelCom : MonoBehaviour
{
	public Image BGImg;

	public Image LeftImg;

	public Image RightImg;

	public Text LoadingTxt;

	public GameObject ChapterRoot;

	public Text ChapterName;

	public Image ChapterCard;

	public GameObject ChapterPlugin;

	public Text ChapterPluginTxt;

	public GameObject ChapterChest;

	public GameObject LeftCloudGo;

	public GameObject RightCloudGo;

	private void Awake()
	{
	}
}
