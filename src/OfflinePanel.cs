/*
 * Shows the reward earned while away. Init(int, Action) stores the amount and a callback, then
 * Init() prints the amount and wires the continue and close buttons to ask the UI manager to close
 * the screen. Init(int, Action) has to run before Init(), because Init() reads the stored reward
 * only once to fill the text. Close() then runs the stored callback.
 */
using System;
using System.Numerics;
using PririTo;

public class OfflinePanel : UIObject
{
	public OfflinePanelCom m_panel;

	private int gemConsume;

	private BigInteger reward;

	private int diamonAddValue;

	private int adAddValue;

	public int GemConsume
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public BigInteger Reward
	{
		get
		{
			return reward;
		}
		set
		{
			reward = value;
		}
	}

	public int DiamonAddValue
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	public int AdAddValue
	{
		get
		{
			return default(int);
		}
		set
		{
		}
	}

	/// <summary>
	/// The view shows the reward; continue and close close the screen.
	/// </summary>
	public override void Init()
	{
		// The text is set only here, so a later change to Reward is not shown until Init() runs
		// again.
		m_panel.MoneyNumTxt.text = StringUtils.GetNumStr(reward);
		m_panel.continueBtn.onClick.AddListener(OnClickConBtn);
		m_panel.CloseBtn.onClick.AddListener(OnClickConBtn);
	}

	/// <summary>
	/// The screen shows the gold earned away; cb runs when it closes.
	/// </summary>
	public void Init(int reward, Action cb)
	{
		// The int widens to BigInteger through the Reward setter.
		Reward = reward;
		_exitCloseCb = cb;
	}

	public OfflinePanel()
	{
	}

	private void InitData()
	{
	}

	private void UpdateNoadBtn([System.Runtime.InteropServices.Optional] object[] param)
	{
	}

	public void AddEvents()
	{
	}

	public void RemoveEvents()
	{
	}

	public override void Close()
	{
		// The null-conditional call does nothing when no callback was given.
		_exitCloseCb?.Invoke();
	}

	private string FormatTime(int min)
	{
		return null;
	}

	private void OnClickAd()
	{
	}

	private void OnClickDiamondBtn()
	{
	}

	private void OnClickConBtn()
	{
		Mgr.uiMgr.Close(this);
	}

	private void JumpToNoAd()
	{
	}

	private void ShowView(object[] param)
	{
	}
}
