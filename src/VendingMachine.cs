/*
 * A clickable machine that, for 20 money, starts a timed show: while the show runs, the progress
 * value _curPer rises by StepPer per second until ShowTime has passed, and after that it falls
 * back at the same rate.
 */
using System.Numerics;
using DG.Tweening;
using UnityEngine;

public class VendingMachine : BaseObjectCom
{
	private void Start()
	{
		this._isShow = false;
		this._time = 0f;
		this._curPer = 0f;
	}

	protected override void Update()
	{
		if (this._isShow)
		{
			this._time += Time.deltaTime;
			this._curPer += this.StepPer * Time.deltaTime;
			if (this._time >= this.ShowTime)
			{
				this._isShow = false;
				return;
			}
		}
		else if (this._curPer > 0f)
		{
			this._curPer -= this.StepPer * Time.deltaTime;
		}
	}

	public override void OnClick()
	{
		// Clicks are ignored while a pop-up UI layer is on top, while the money tween plays, or
		// while the player holds under 20 money; only past all three checks is the money taken.
		if (Mgr.uiMgr.GetTopLayer() != null && Mgr.uiMgr.GetTopLayer().uiLayer == PririTo.eUILayer.Pop)
		{
			return;
		}
		if (this.MoneyTween.tween.IsPlaying())
		{
			return;
		}
		if (!DataStatic.player.IsEnough(global::ePropId.Money, new BigInteger(20)))
		{
			return;
		}
		// Clicking while a show already runs only resets its timer, so _curPer keeps rising from
		// where it is.
		this._isShow = true;
		this._time = 0f;
		global::UnityEngine.Debug.Log(new object[]
		{
			Time.time
		});
		DataStatic.player.Subtract(global::ePropId.Money, 20, 911, true, true, null);
	}

	/// <summary>
	/// A money effect: the machine's money tween plays again.
	/// </summary>
	public void Pickup()
	{
		this.MoneyTween.DORestart();
	}

	/// <summary>
	/// A root machine starts over when the chapter's vending machines update.
	/// </summary>
	public void Refresh()
	{
		this.Start();
	}

	public bool isRoot;

	public DOTweenAnimation MoneyTween;

	private BigInteger _moneys;

	public float MaxPer;

	public float StepPer;

	public float ShowTime;

	private float _time;

	private float _curPer;

	private bool _isShow;
}
