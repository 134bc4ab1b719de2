using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View holder for the offline manager offer. Every field is a scene reference assigned on the
/// prefab, and one left unassigned reads as null at runtime.
/// </summary>
[Token(Token = "0x200035E")]
public class OfflineManagerPanelCom : MonoBehaviour
{
	[Token(Token = "0x4001340")]
	[FieldOffset(Offset = "0x18")]
	public Image bgImg;

	[Token(Token = "0x4001341")]
	[FieldOffset(Offset = "0x20")]
	public Button CloseBtn;

	[Token(Token = "0x4001342")]
	[FieldOffset(Offset = "0x28")]
	public Text TitleTxt;

	[Token(Token = "0x4001343")]
	[FieldOffset(Offset = "0x30")]
	public Image IconImg;

	[Token(Token = "0x4001344")]
	[FieldOffset(Offset = "0x38")]
	public Text DescTxt;

	[Token(Token = "0x4001345")]
	[FieldOffset(Offset = "0x40")]
	public Image TipBgImg;

	[Token(Token = "0x4001346")]
	[FieldOffset(Offset = "0x48")]
	public Text TipTxt;

	[Token(Token = "0x4001347")]
	[FieldOffset(Offset = "0x50")]
	public Button BuyBtn;

	[Token(Token = "0x4001348")]
	[FieldOffset(Offset = "0x58")]
	public Text BtnTitleTxt;

	[Token(Token = "0x4001349")]
	[FieldOffset(Offset = "0x60")]
	public Text CostTxt;

	public Button CancelBtn;

	public ScaleBtn ScaleBtn;
}
