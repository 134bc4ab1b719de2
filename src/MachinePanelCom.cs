/*
 * Holds references to the machine panel's widgets: buttons, texts, images, layout groups, one list
 * adapter, and DOTween animations named for begin, close, left and right. It has no methods of its
 * own, so every field is only read or driven by code that gets this component. Unity serializes
 * these public MonoBehaviour fields, so they can be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
public class MachinePanelCom : MonoBehaviour
{
	public RawImage UpgradePanelRImg;
	public Image MaskImg;
	public CanvasGroup MainBgCanvas;
	public Image MainBgImg;
	public Button MaskBtn;
	public Button LeftBtn;
	/// <summary>
	/// LeftTween and RightTween are declared beside LeftBtn and RightBtn, but nothing here ties a
	/// button to an animation; any pairing is made by the code that uses them.
	/// </summary>
	public DG.Tweening.DOTweenAnimation LeftTween;
	public Button RightBtn;
	public DG.Tweening.DOTweenAnimation RightTween;
	public LayoutGroup BtnsLygp;
	public Text NameTxt;
	public Button CloseBtn;
	public Image InfosImg;
	public LayoutGroup ContentLygp;
	public Image IconImg;
	public Image LvBgImg;
	public Image MenuItem1Img;
	public Image MenuItem2Img;
	public Text TipsTxt;
	public LayoutGroup LayoutLygp;
	public Text DescTxt;
	public Image CurrIconImg;
	public Image ArrowImg;
	public Image TarIconImg;
	public Text TimesTxt;
	public Image BuildIconImg;
	public LayoutGroup CenterLygp;
	public Image ExplainBgImg;
	public Button Btn;
	public Image ProgressBgImg;
	public Text ExplainTextTxt;
	public Text BtnTitleTxt;
	public LayoutGroup ButtomLygp;
	public Text NowLvTxt;
	public Text InfoTxt;
	public Text MaxLvTxt;
	public Text TitleTxt;
	public Text LvTxt;
	public GameObject Item1;
	public GameObject Item2;
	/// <summary>
	/// ManagerNode is the only list adapter on this panel.
	/// </summary>
	public UGUIListAdapter ManagerNode;
	public DG.Tweening.DOTweenAnimation CloseTween;
	public DG.Tweening.DOTweenAnimation BeginTween;
	/// <summary>
	/// The two halves that hold Item1 and Item2, the hidden line label and the inspect guide's
	/// finger.
	/// </summary>
	public RectTransform Left;
	public RectTransform Right;
	public Text lineId;
	public UIRoot MachineInspectGuideRoot;
	/// <summary>
	/// The machine's info block: its icon, its workforce texts and number, and their layouts.
	/// </summary>
	public Button MachineItemBtn;
	public LayoutGroup UpDownLyg;
	public LayoutGroup CocattarLyg;
	public LayoutGroup UpdateTargetLyg;
	public LayoutGroup Upsetlygp;
	public Image MachiemIconImg;
	public Text NumberTxt;
	public Text CoatarShuzhuTxt;
	public Text CoatarBeichuTxt;
}
