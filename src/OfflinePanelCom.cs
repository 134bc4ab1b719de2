using System.Numerics;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View holder for the offline earnings screen. Every field is a scene reference assigned on the
/// prefab.
/// </summary>
[Token(Token = "0x2000361")]
public class OfflinePanelCom : MonoBehaviour
{
	[Token(Token = "0x4001351")]
	[FieldOffset(Offset = "0x18")]
	public Image BgImg;

	[Token(Token = "0x4001352")]
	[FieldOffset(Offset = "0x20")]
	public Text TitleTxt;

	[Token(Token = "0x4001353")]
	[FieldOffset(Offset = "0x28")]
	public Button CloseBtn;

	/// <summary>
	/// A LayoutGroup positions its children itself. Positions set by hand on those children are
	/// overwritten on the next layout pass.
	/// </summary>
	[Token(Token = "0x4001354")]
	[FieldOffset(Offset = "0x30")]
	public LayoutGroup BottomLygp;

	[Token(Token = "0x4001355")]
	[FieldOffset(Offset = "0x38")]
	public Image TopImg;

	[Token(Token = "0x4001356")]
	[FieldOffset(Offset = "0x40")]
	public LayoutGroup NewOrderLygp;

	/// <summary>
	/// A LayoutElement overrides the size its parent LayoutGroup would give this node. Its min and
	/// preferred values decide the space the title takes.
	/// </summary>
	[Token(Token = "0x4001357")]
	[FieldOffset(Offset = "0x48")]
	public LayoutElement TitleNodeLyel;

	[Token(Token = "0x4001358")]
	[FieldOffset(Offset = "0x50")]
	public Image NewOrderNodeImg;

	[Token(Token = "0x4001359")]
	[FieldOffset(Offset = "0x58")]
	public LayoutGroup ContentLygp;

	[Token(Token = "0x400135A")]
	[FieldOffset(Offset = "0x60")]
	public Button DemPassBtn;

	/// <summary>
	/// AdPassBtn is typed ADBtnCom, while DemPassBtn and continueBtn are plain Buttons. Code that
	/// reaches the ad option goes through that component.
	/// </summary>
	[Token(Token = "0x400135B")]
	[FieldOffset(Offset = "0x68")]
	public ADBtnCom AdPassBtn;

	[Token(Token = "0x400135C")]
	[FieldOffset(Offset = "0x70")]
	public Image DescBgImg;

	[Token(Token = "0x400135D")]
	[FieldOffset(Offset = "0x78")]
	public Text MoneyDesTxt;

	[Token(Token = "0x400135E")]
	[FieldOffset(Offset = "0x80")]
	public Image IconImg;

	[Token(Token = "0x400135F")]
	[FieldOffset(Offset = "0x88")]
	public Text CostTextTxt;

	[Token(Token = "0x4001360")]
	[FieldOffset(Offset = "0x90")]
	public Image NotReadyImg;

	[Token(Token = "0x4001361")]
	[FieldOffset(Offset = "0x98")]
	public Text WaitTimeTxt;

	[Token(Token = "0x4001362")]
	[FieldOffset(Offset = "0xA0")]
	public Text DescTxt;

	[Token(Token = "0x4001363")]
	[FieldOffset(Offset = "0xA8")]
	public Text MoneyNumTxt;

	[Token(Token = "0x4001364")]
	[FieldOffset(Offset = "0xB0")]
	public LayoutGroup RootLygp;

	[Token(Token = "0x4001365")]
	[FieldOffset(Offset = "0xB8")]
	public Image FlashImg;

	[Token(Token = "0x4001366")]
	[FieldOffset(Offset = "0xC0")]
	public Image LightImg;

	[Token(Token = "0x4001367")]
	[FieldOffset(Offset = "0xC8")]
	public Button continueBtn;

	[Token(Token = "0x4001368")]
	[FieldOffset(Offset = "0xD0")]
	public Button ExtendBtn;

	[Token(Token = "0x4001369")]
	[FieldOffset(Offset = "0xD8")]
	public Text ManagerDesc;

	[Token(Token = "0x400136A")]
	[FieldOffset(Offset = "0xE0")]
	public GameObject OffLineManager;

	[Token(Token = "0x400136B")]
	[FieldOffset(Offset = "0xE8")]
	public Image Sold;

	[Token(Token = "0x400136C")]
	[FieldOffset(Offset = "0xF0")]
	public AliceCom Alice;

	[Token(Token = "0x400136D")]
	[FieldOffset(Offset = "0xF8")]
	public OffLineMan OffLineM;
}
