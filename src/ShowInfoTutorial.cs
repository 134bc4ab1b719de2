/*
 * A tutorial step that shows a text line over the mask, with the hand, and waits for a tap on the
 * continue button. IsFinish always returns false, and the step moves on through OnTap.
 */
using PririTo;
using DG.Tweening;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Events;

public class ShowInfoTutorial : BaseTutorial
{
	public override bool IsFinish()
	{
		return false;
	}

	public override void Start()
	{
		this.panel.ShowInfoTxt(this.txt);
		this.panel.ShowMask(true, true);
		this.panel.m_panel.TapToContinueBtn.gameObject.SetActive(true);
		// This replaces the continue button's click handler that TutorialPanel.Init set to
		// OnFinish.
		this.panel.AddTapContinueCb(new UnityAction(this.OnTap));
		this.panel.m_panel.EventPermeate.SetTarget(this.panel.m_panel.TapToContinueBtn.gameObject);
	}

	/// <summary>
	/// Clears the tap before it continues, as the next step sets its own.
	/// </summary>
	private void OnTap()
	{
		// RemoveTapContinueCb clears the handler whatever delegate it gets, so this new instance
		// need not match the one added.
		this.panel.RemoveTapContinueCb(new UnityAction(this.OnTap));
		this.panel.m_panel.EventPermeate.SetTarget(null);
		this.Continue();
	}

	public override void Exit()
	{
		this.panel.m_panel.HandGo.SetActive(false);
		this.panel.ShowMask(false, false);
		this.panel.m_panel.InfoTxt.gameObject.SetActive(false);
		this.panel.m_panel.TapToContinueBtn.gameObject.SetActive(false);
		this.panel.m_panel.TalkContainer.transform.GetChild(4).gameObject.SetActive(false);
	}

	public string txt;
}
