/*
 * A MonoBehaviour that exposes the menu's images, title text, layout group and item list adapter.
 */
using UnityEngine.UI;
using UnityEngine;

public class WorkShopMenuCom : MonoBehaviour
{
	public Image WorkShopMenuImg;

	public LayoutGroup ContentLygp;

	public Image TitleBgImg;

	public Text TitleTxt;

	public UGUIListAdapter Content;
}
