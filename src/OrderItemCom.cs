using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View holder for one order entry. Every field is a scene reference assigned on the prefab.
/// </summary>
[Token(Token = "0x2000363")]
public class OrderItemCom : MonoBehaviour
{
	[Token(Token = "0x4001370")]
	[FieldOffset(Offset = "0x18")]
	public Image OrderItemImg;

	[Token(Token = "0x4001371")]
	[FieldOffset(Offset = "0x20")]
	public LayoutElement TopLyel;

	[Token(Token = "0x4001372")]
	[FieldOffset(Offset = "0x28")]
	public Image BgImg;

	[Token(Token = "0x4001373")]
	[FieldOffset(Offset = "0x30")]
	public LayoutElement BottomLyel;

	[Token(Token = "0x4001374")]
	[FieldOffset(Offset = "0x38")]
	public Image TitleImg;

	/// <summary>
	/// InfosLygp and the other LayoutGroup fields arrange their children automatically. Manual
	/// positions on those children do not survive a layout rebuild.
	/// </summary>
	[Token(Token = "0x4001375")]
	[FieldOffset(Offset = "0x40")]
	public LayoutGroup InfosLygp;

	[Token(Token = "0x4001376")]
	[FieldOffset(Offset = "0x48")]
	public Image HeadIconImg;

	[Token(Token = "0x4001377")]
	[FieldOffset(Offset = "0x50")]
	public Button LefttBtn;

	[Token(Token = "0x4001378")]
	[FieldOffset(Offset = "0x58")]
	public LayoutGroup ContentLygp;

	[Token(Token = "0x4001379")]
	[FieldOffset(Offset = "0x60")]
	public Button RightBtn;

	[Token(Token = "0x400137A")]
	[FieldOffset(Offset = "0x68")]
	public Text TitleTxt;

	[Token(Token = "0x400137B")]
	[FieldOffset(Offset = "0x70")]
	public LayoutElement TargetLyel;

	/// <summary>
	/// TargetLyel, ValueLyel and ProgressLyel set how much room their sections take inside the
	/// parent layout. Changing their sizes shifts everything laid out after them.
	/// </summary>
	[Token(Token = "0x400137C")]
	[FieldOffset(Offset = "0x78")]
	public LayoutElement ValueLyel;

	[Token(Token = "0x400137D")]
	[FieldOffset(Offset = "0x80")]
	public LayoutElement ProgressLyel;

	[Token(Token = "0x400137E")]
	[FieldOffset(Offset = "0x88")]
	public Button AcceptBtn;

	/// <summary>
	/// RewardBtn is typed ADBtnCom, unlike AcceptBtn and CancelBtn, which are plain Buttons. Reward
	/// handling is wired through that component.
	/// </summary>
	[Token(Token = "0x400137F")]
	[FieldOffset(Offset = "0x90")]
	public ADBtnCom RewardBtn;

	[Token(Token = "0x4001380")]
	[FieldOffset(Offset = "0x98")]
	public Button CancelBtn;

	[Token(Token = "0x4001381")]
	[FieldOffset(Offset = "0xA0")]
	public Text TipsTxt;

	[Token(Token = "0x4001382")]
	[FieldOffset(Offset = "0xA8")]
	public LayoutGroup TargetPropsLygp;

	[Token(Token = "0x4001383")]
	[FieldOffset(Offset = "0xB0")]
	public LayoutGroup ValuePropsLygp;

	[Token(Token = "0x4001384")]
	[FieldOffset(Offset = "0xB8")]
	public Image BarImg;

	[Token(Token = "0x4001385")]
	[FieldOffset(Offset = "0xC0")]
	public Transform Bottom;

	/// <summary>
	/// ValueProps, TargetProps and SelectContent are three separate UGUIListAdapter lists inside
	/// each entry. Each is filled and cleared on its own.
	/// </summary>
	[Token(Token = "0x4001386")]
	[FieldOffset(Offset = "0xC8")]
	public UGUIListAdapter ValueProps;

	[Token(Token = "0x4001387")]
	[FieldOffset(Offset = "0xD0")]
	public UGUIListAdapter TargetProps;

	[Token(Token = "0x4001388")]
	[FieldOffset(Offset = "0xD8")]
	public Text ProduceText;

	[Token(Token = "0x4001389")]
	[FieldOffset(Offset = "0xE0")]
	public Image ProducePer;

	[Token(Token = "0x400138A")]
	[FieldOffset(Offset = "0xE8")]
	public Image InfoIcon;

	[Token(Token = "0x400138B")]
	[FieldOffset(Offset = "0xF0")]
	public Transform Progress;

	[Token(Token = "0x400138C")]
	[FieldOffset(Offset = "0xF8")]
	public Transform AutoProgress;

	[Token(Token = "0x400138D")]
	[FieldOffset(Offset = "0x100")]
	public Transform ValueGobj;

	[Token(Token = "0x400138E")]
	[FieldOffset(Offset = "0x108")]
	public Transform TargetGobj;

	[Token(Token = "0x400138F")]
	[FieldOffset(Offset = "0x110")]
	public UGUIListAdapter SelectContent;

	[Token(Token = "0x4001390")]
	[FieldOffset(Offset = "0x118")]
	public GameObject RewardBg;

	[Token(Token = "0x4001391")]
	[FieldOffset(Offset = "0x120")]
	public Text AcceptText;

	[Token(Token = "0x4001392")]
	[FieldOffset(Offset = "0x128")]
	public Image HeadImg;

	public Text CostTextTxt;
}
