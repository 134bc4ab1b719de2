using PririTo;
using DG.Tweening;
using Firebase.RemoteConfig;
using I2.Loc;
using Unity.Collections.LowLevel.Unsafe;
using UnityEngine;
using UnityEngine.Events;

public class ShowInfoTutorial : BaseTutorial
{
	/// <summary>
	/// Always false, so this step never finishes by itself; it advances only through OnTap.
	/// </summary>
	public override bool IsFinish()
	{
		return false;
	}

	public override void Start()
	{
		this.panel.ShowInfoTxt(this.txt);
		this.panel.ShowMask(true, true);
		this.panel.TapToContinueBtn.gameObject.SetActive(true);
		this.panel.AddTapContinueCb(new UnityAction(this.OnTap));
		// Points EventPermeate at the continue button for this step; OnTap clears it again with
		// null.
		this.panel.EventPermeate.SetTarget(this.panel.TapToContinueBtn.gameObject);
	}

	private void OnTap()
	{
		this.Continue();
		this.panel.RemoveTapContinueCb(new UnityAction(this.OnTap));
		this.panel.EventPermeate.SetTarget(null);
	}

	public override void Exit()
	{
		this.panel.HandGo.SetActive(false);
		this.panel.ShowMask(false, false);
		this.panel.InfoTxt.gameObject.SetActive(false);
		this.panel.TapToContinueBtn.gameObject.SetActive(false);
		// Child 4 is the same child that ShowInfoTxt turned on.
		this.panel.TalkContainer.transform.GetChild(4).gameObject.SetActive(false);
	}

	public string txt;
}
