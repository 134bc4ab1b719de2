using PririTo;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class VIPPanel : UIObject
{
	/// <summary>
	/// BigInteger keeps reward amounts exact beyond the range of long, so money values never
	/// overflow or lose precision as a float would.
	/// </summary>
	private BigInteger rewardMoney;

	private float minValue;

	private float maxValue;

	public VIPPanelCom m_panel;

	private bool _noMoney;

	public BigInteger RewardMoney
	{
		get
		{
			return default(BigInteger);
		}
		set
		{
		}
	}

	public static void OpenUI(bool noMoney = false)
	{
	}

	public static bool CanOpen()
	{
		return default(bool);
	}

	/// <summary>
	/// Set by whoever opens the panel to buy at once: the buy button is pressed once it is up.
	/// </summary>
	public bool buyOnOpen;

	public override void Init()
	{
		if (buyOnOpen)
		{
			ClickBuyBut(null);
		}
	}

	/// <summary>
	/// A press of the buy button: the confirm handler.
	/// </summary>
	public void ClickBuyBut(object sender)
	{
		ConfirmCB();
	}

	public void InitView(bool noMoney)
	{
	}

	private void InitEvent()
	{
	}

	private void InspectGuide()
	{
	}

	private void CancelCB()
	{
	}

	private void ConfirmCB()
	{
	}

	private void OpenVipNoAdPanel()
	{
	}

	private void OnUpdateVIPPanelGetNoAd(object[] param)
	{
	}

	private void CloseUI()
	{
	}

	private void DestroyEvent()
	{
	}

	public override void Close()
	{
	}
}
