using System.Numerics;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows a timed effect after the player spends 20 money; clicks are ignored while a slide panel is
/// open or the money tween plays.
/// </summary>
public class VendingMachine : MonoBehaviour
{
	private void Start()
	{
		this._isShow = false;
		this._time = 0f;
		this._curPer = 0f;
	}

	private void Update()
	{
		// While showing, _curPer climbs by StepPer per second for ShowTime seconds, then falls at
		// the same rate, so StepPer 0.5 and ShowTime 2 peak near 1 and take about 2 s to drop.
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

	private void OnClick()
	{
		if (SlideUIPanel.view != null)
		{
			return;
		}
		if (this.MoneyTween.tween.IsPlaying())
		{
			return;
		}
		// The 20 checked here must match the 20 subtracted below.
		if (!PlayerModel.Instance.IsEnough(global::ePropId.money, new BigInteger(20)))
		{
			return;
		}
		this._isShow = true;
		global::UnityEngine.Debug.Log(new object[]
		{
			Time.time
		});
		PlayerModel.Instance.Subtract(global::ePropId.money, 20, 911, true, true, null);
	}

	public DOTweenAnimation MoneyTween;

	private BigInteger _moneys;

	public float MaxPer;

	public float StepPer;

	public float ShowTime;

	private float _time;

	private float _curPer;

	private bool _isShow;
}
