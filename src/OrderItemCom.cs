/*
 * Holds the inspector-set scene references for one order row; OrderItem reads this component from
 * the row's GameObject when it initialises.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderItemCom : MonoBehaviour
{
	public Image OrderItemImg;

	public LayoutElement TopLyel;

	public Image BgImg;

	public LayoutElement BottomLyel;

	public Image TitleImg;

	public LayoutGroup InfosLygp;

	public Image HeadIconImg;

	public Button LefttBtn;

	public LayoutGroup ContentLygp;

	public Button RightBtn;

	public Text TitleTxt;

	public LayoutElement TargetLyel;

	public LayoutElement ValueLyel;

	public LayoutElement ProgressLyel;

	public Button AcceptBtn;

	public ADBtnCom RewardBtn;

	public Button CancelBtn;

	public Text TipsTxt;

	public LayoutGroup TargetPropsLygp;

	public LayoutGroup ValuePropsLygp;

	/// <summary>
	/// OrderItem fills it with Progress divided by Value, clamped to 0–1, or 0 when Value is not
	/// positive; 30 of 120 gives 0.25.
	/// </summary>
	public Image BarImg;

	public Transform Bottom;

	public UGUIListAdapter ValueProps;

	public UGUIListAdapter TargetProps;

	public Text ProduceText;

	public Image ProducePer;

	public Image InfoIcon;

	public Transform Progress;

	public Transform AutoProgress;

	public Transform ValueGobj;

	public Transform TargetGobj;

	public UGUIListAdapter SelectContent;

	public GameObject RewardBg;

	public Text AcceptText;

	public Image HeadImg;

	/// <summary>
	/// Shows the wait in whole minutes rounded up, so 61 seconds shows 2. It is hidden while the
	/// row is ready.
	/// </summary>
	public Text CostTextTxt;
}
