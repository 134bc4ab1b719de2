/*
 * Exposes the parts of a workshop panel as serialized public fields (background, title, close and
 * refresh controls, a scroll view with its masks and layout groups, and tip and timer texts), with
 * no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkShopPanelCom : MonoBehaviour
{
	public Image BgImg;

	public Text TitleTxt;

	public Button CloseBtn;

	public LayoutGroup NodesLygp;

	public Image AreaImg;

	public Image TipBgImg;

	public Image PassNodeImg;

	public ScrollRect ScrollRectSRct;

	public Image IconImg;

	public RectMask2D MaskRMsk;

	public Image TimeIconImg;

	public ADBtnCom RefreshBtn;

	public Button RefreshGem;

	public Text RefreshTitle;

	public RectMask2D ViewportRMsk;

	public Text TipDescTxt;

	public Text TimeTxt;

	public Image LightImg;

	public LayoutGroup ContentLygp;

	public Image ReadyImg;

	public Image WaitingImg;

	public Image CouponImg;

	/// <summary>
	/// Both node fields are plain GameObjects, referring to whole scene objects rather than single
	/// components.
	/// </summary>
	public GameObject DiscountNodeGobj;

	public GameObject NomarlNodeGojb;
}
