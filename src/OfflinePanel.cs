using System;
using System.Numerics;
using PririTo;
using Il2CppDummyDll;

/// <summary>
/// Offline earnings screen. It is a UIObject whose view references live in m_panel.
/// </summary>
[Token(Token = "0x200035F")]
public class OfflinePanel : UIObject
{
	[Token(Token = "0x400134A")]
	[FieldOffset(Offset = "0x38")]
	public OfflinePanelCom m_panel;

	/// <summary>
	/// Stored as a plain int, separate from the BigInteger reward it sits beside.
	/// </summary>
	[Token(Token = "0x400134B")]
	[FieldOffset(Offset = "0x40")]
	private int gemConsume;

	/// <summary>
	/// Held as BigInteger, so accumulated idle earnings cannot overflow the way an int or long
	/// would.
	/// </summary>
	[Token(Token = "0x400134C")]
	[FieldOffset(Offset = "0x48")]
	private BigInteger reward;

	[Token(Token = "0x400134D")]
	[FieldOffset(Offset = "0x58")]
	private int diamonAddValue;

	[Token(Token = "0x400134E")]
	[FieldOffset(Offset = "0x5C")]
	private int adAddValue;

	[Token(Token = "0x170000DF")]
	public int GemConsume
	{
		[Token(Token = "0x60013A6")]
		[Address(RVA = "0x798D7C", Offset = "0x798D7C", VA = "0x798D7C")]
		get
		{
			return default(int);
		}
		[Token(Token = "0x60013A7")]
		[Address(RVA = "0x798D84", Offset = "0x798D84", VA = "0x798D84")]
		set
		{
		}
	}

	[Token(Token = "0x170000E0")]
	public BigInteger Reward
	{
		[Token(Token = "0x60013A8")]
		[Address(RVA = "0x798D8C", Offset = "0x798D8C", VA = "0x798D8C")]
		get
		{
			return reward;
		}
		[Token(Token = "0x60013A9")]
		[Address(RVA = "0x798D98", Offset = "0x798D98", VA = "0x798D98")]
		set
		{
			reward = value;
		}
	}

	[Token(Token = "0x170000E1")]
	public int DiamonAddValue
	{
		[Token(Token = "0x60013AA")]
		[Address(RVA = "0x798DA0", Offset = "0x798DA0", VA = "0x798DA0")]
		get
		{
			return default(int);
		}
		[Token(Token = "0x60013AB")]
		[Address(RVA = "0x798DA8", Offset = "0x798DA8", VA = "0x798DA8")]
		set
		{
		}
	}

	[Token(Token = "0x170000E2")]
	public int AdAddValue
	{
		[Token(Token = "0x60013AC")]
		[Address(RVA = "0x798DB0", Offset = "0x798DB0", VA = "0x798DB0")]
		get
		{
			return default(int);
		}
		[Token(Token = "0x60013AD")]
		[Address(RVA = "0x798DB8", Offset = "0x798DB8", VA = "0x798DB8")]
		set
		{
		}
	}

	/// <summary>
	/// The view shows the reward; continue and close close the screen.
	/// </summary>
	[Token(Token = "0x60013AE")]
	[Address(RVA = "0x798DC0", Offset = "0x798DC0", VA = "0x798DC0", Slot = "5")]
	public override void Init()
	{
		m_panel.MoneyNumTxt.text = StringUtils.GetNumStr(reward);
		m_panel.continueBtn.onClick.AddListener(OnClickConBtn);
		m_panel.CloseBtn.onClick.AddListener(OnClickConBtn);
	}

	/// <summary>
	/// The screen shows the gold earned away; cb runs when it closes.
	/// </summary>
	public void Init(int reward, Action cb)
	{
		Reward = reward;
		_exitCloseCb = cb;
	}

	[Token(Token = "0x60013AF")]
	[Address(RVA = "0x799B2C", Offset = "0x799B2C", VA = "0x799B2C")]
	public OfflinePanel()
	{
	}

	[Token(Token = "0x60013B0")]
	[Address(RVA = "0x798E34", Offset = "0x798E34", VA = "0x798E34")]
	private void InitData()
	{
	}

	/// <summary>
	/// param carries [Optional] with no default value. A caller may omit it, and the method then
	/// receives a null array.
	/// </summary>
	[Token(Token = "0x60013B1")]
	[Address(RVA = "0x799CE4", Offset = "0x799CE4", VA = "0x799CE4")]
	private void UpdateNoadBtn([System.Runtime.InteropServices.Optional] object[] param)
	{
	}

	[Token(Token = "0x60013B2")]
	[Address(RVA = "0x7997DC", Offset = "0x7997DC", VA = "0x7997DC")]
	public void AddEvents()
	{
	}

	[Token(Token = "0x60013B3")]
	[Address(RVA = "0x799CE8", Offset = "0x799CE8", VA = "0x799CE8")]
	public void RemoveEvents()
	{
	}

	[Token(Token = "0x60013B4")]
	[Address(RVA = "0x799E74", Offset = "0x799E74", VA = "0x799E74", Slot = "8")]
	public override void Close()
	{
		_exitCloseCb?.Invoke();
	}

	/// <summary>
	/// Takes an int and returns a string for display.
	/// </summary>
	[Token(Token = "0x60013B5")]
	[Address(RVA = "0x799BC4", Offset = "0x799BC4", VA = "0x799BC4")]
	private string FormatTime(int min)
	{
		return null;
	}

	[Token(Token = "0x60013B6")]
	[Address(RVA = "0x799F3C", Offset = "0x799F3C", VA = "0x799F3C")]
	private void OnClickAd()
	{
	}

	[Token(Token = "0x60013B7")]
	[Address(RVA = "0x79A0A0", Offset = "0x79A0A0", VA = "0x79A0A0")]
	private void OnClickDiamondBtn()
	{
	}

	[Token(Token = "0x60013B8")]
	[Address(RVA = "0x79A368", Offset = "0x79A368", VA = "0x79A368")]
	private void OnClickConBtn()
	{
		Mgr.uiMgr.Close(this);
	}

	[Token(Token = "0x60013B9")]
	[Address(RVA = "0x79A530", Offset = "0x79A530", VA = "0x79A530")]
	private void JumpToNoAd()
	{
	}

	/// <summary>
	/// Arguments arrive as an untyped object array. The caller and this method must agree on
	/// element order and types, and a mismatch only shows up at runtime.
	/// </summary>
	[Token(Token = "0x60013BA")]
	[Address(RVA = "0x79A644", Offset = "0x79A644", VA = "0x79A644")]
	private void ShowView(object[] param)
	{
	}
}
