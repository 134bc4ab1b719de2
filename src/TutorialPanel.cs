/*
 * Runs a list of tutorial steps one at a time on a guide-layer panel. ShowTutorial stores the list
 * and starts the first step, or Init does so once the view exists. The helpers here give each step
 * its text, mask hole and pointing hand. OnFinish exits the current step and starts the next; past
 * the end it runs the finish callback and closes, and Close hides the view, runs onClose and sets
 * the time scale back to 1.
 */
using System;
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialPanel : UIObject
{
	/// <summary>
	/// The tutorial lies over the other screens, on the guide layer.
	/// </summary>
	public TutorialPanel()
	{
		this.uiLayer = eUILayer.Guide;
	}

	public override void Init()
	{
		this.m_panel.BGImg.color = new Color(1f, 1f, 1f, 0.5f);
		// A background tap and a continue-button tap both end the current step; a step can later
		// replace the button's handler through AddTapContinueCb.
		EventTriggerListener.Get(this.m_panel.BGImg.gameObject).onClick = delegate(GameObject go)
		{
			this.OnFinish();
		};
		EventTriggerListener.Get(this.m_panel.TapToContinueBtn.gameObject).onClick = delegate(GameObject go)
		{
			this.OnFinish();
		};
		// ShowTutorial may have run before m_panel was set; starting here picks up that stored
		// list.
		if (this.isPlaying)
		{
			this.Start();
		}
	}

	public void ShowTutorial(List<BaseTutorial> tutorials, Action cb)
	{
		// An empty list returns early and leaves isPlaying false, so a later OnFinish does
		// nothing.
		if (tutorials.Count == 0)
		{
			Debug.Log("Empty tutorials");
			return;
		}
		this.index = 0;
		this.tutorials = tutorials;
		this.finishCb = cb;
		this.isPlaying = true;
		// The view loads a frame after the panel opens; until then Init starts the steps.
		if (this.m_panel != null)
		{
			this.Start();
		}
	}

	public void SetTopLayer()
	{
		this.m_panel.BGImg.GetComponent<UIParams>().SetSortingOrder(this.m_panel.BGImg.gameObject, 6000, 1, false);
		this.m_panel.InfoTxt.GetComponent<UIParams>().SetSortingOrder(this.m_panel.InfoTxt.gameObject, 6000, 1, false);
		// EventPermeate sits on BGImg's object (see TutorialPanelCom.Awake), so this targets the
		// same object as the first call.
		this.m_panel.EventPermeate.GetComponent<UIParams>().SetSortingOrder(this.m_panel.EventPermeate.gameObject, 6000, 1, false);
	}

	public void Start()
	{
		this.StartCurrent();
	}

	public void Pause()
	{
		// Close sets the time scale back to 1.
		Time.timeScale = 0f;
	}

	private void StartCurrent()
	{
		if (this.index < this.tutorials.Count)
		{
			this.currentTutorial = this.tutorials[this.index];
			this.currentTutorial.Start();
			return;
		}
		// An index at or past the end sends control to OnFinish, which then closes the panel.
		this.OnFinish();
	}

	public void ShowInfoTxt(string txt)
	{
		this.m_panel.TalkContainer.transform.GetChild(4).gameObject.SetActive(true);
		this.m_panel.InfoTxt.gameObject.SetActive(true);
		this.m_panel.InfoTxt.text = txt;
	}

	public void SetMaskHoleTo(Vector3 pos, bool showHand = false)
	{
		this.m_panel.HandGo.SetActive(false);
		// z is fixed at -10 before the position goes to the mask shader's _HolePos and to the
		// hand.
		pos.z = -10f;
		this.m_panel.MaskMaterial.SetVector("_HolePos", pos);
		if (showHand)
		{
			this.m_panel.HandGo.transform.position = this.GetUICameraPos(pos);
		}
		this.ShowMask(true, showHand);
		this.StartHoleAnim();
	}

	public void MoveHoleTo(Vector3 pos)
	{
		this.m_panel.HandGo.SetActive(false);
		pos.z = -10f;
		this.m_panel.MaskMaterial.SetVector("_HolePos", pos);
		this.m_panel.HandGo.transform.position = this.GetUICameraPos(pos);
		this.ShowMask(true, true);
		this.StartHoleAnim();
	}

	private void StartHoleAnim()
	{
		if (this.currentTutorial.name == "ClickBtn")
		{
			Vector3 localScale = this.m_panel.HandGo.transform.localScale;
			// Abs then times -1 makes x negative whatever its sign was, mirroring the hand for
			// these two steps.
			localScale.x = Mathf.Abs(localScale.x) * -1f;
			this.m_panel.HandGo.transform.localScale = localScale;
			TipPanel.Show(Mgr.localizationMgr.GetStr("gui_tutorial_1"));
		}
		if (this.currentTutorial.name == "Attack")
		{
			Vector3 localScale2 = this.m_panel.HandGo.transform.localScale;
			localScale2.x = Mathf.Abs(localScale2.x) * -1f;
			this.m_panel.HandGo.transform.localScale = localScale2;
			TipPanel.Show(Mgr.localizationMgr.GetStr("gui_tutorial_2"));
		}
		if (this.m_panel.HandGo.activeSelf)
		{
			this.OnHoleAnimFrame();
		}
	}

	private void OnHoleAnimFrame()
	{
		this.m_panel.HandGo.SetActive(true);
		Vector3 scale = Vector3.one;
		// The scale is reset to one but keeps the sign of x, so the mirroring set in StartHoleAnim
		// survives.
		scale.x *= Mathf.Sign(this.m_panel.HandGo.transform.localScale.x);
		this.m_panel.HandGo.transform.localScale = scale;
		Image handimg = this.m_panel.HandGo.GetComponent<Image>();
		handimg.color = new Color(1f, 1f, 1f, 1f);
		// Plays the second DOTweenAnimation on the hand, so HandGo needs at least two of them.
		DOTweenAnimation tween = this.m_panel.HandGo.GetComponents<DOTweenAnimation>()[1];
		tween.DOPlay();
	}

	public void ShowMask(bool flag, bool showHand)
	{
		this.m_panel.BGImg.gameObject.SetActive(flag);
		if (showHand)
		{
			this.m_panel.HandGo.SetActive(true);
			return;
		}
		this.m_panel.HandGo.SetActive(false);
	}

	private void OnUpdate()
	{
	}

	/// <summary>
	/// The current step is done: it exits and the next starts. Past the last step the panel runs its
	/// finish callback and closes.
	/// </summary>
	public void OnFinish()
	{
		if (!this.isPlaying)
		{
			return;
		}
		if (this.index < this.tutorials.Count)
		{
			this.currentTutorial.Exit();
			this.index++;
			// Trace with one step: index 0 becomes 1, StartCurrent finds 1 not below 1 and calls
			// OnFinish again, which then takes the finishing branch below.
			this.StartCurrent();
			return;
		}
		this.isPlaying = false;
		if (this.finishCb != null)
		{
			this.finishCb();
		}
		this.RealClose();
	}

	public void AddTapContinueCb(UnityAction cb)
	{
		// Assigning onClick keeps one handler at a time and drops any earlier one.
		this.m_panel.TapToContinueBtn.GetComponent<EventTriggerListener>().onClick = delegate(GameObject go)
		{
			cb();
		};
	}

	public void RemoveTapContinueCb(UnityAction cb)
	{
		EventTriggerListener.Get(this.m_panel.TapToContinueBtn.gameObject).onClick = null;
	}

	public override void Close()
	{
		this.ShowMask(false, false);
		this.m_panel.InfoTxt.gameObject.SetActive(false);
		this.m_panel.TapToContinueBtn.gameObject.SetActive(false);
		this.m_panel.TalkContainer.transform.GetChild(4).gameObject.SetActive(false);
		if (this.onClose != null)
		{
			this.onClose();
		}
		base.Close();
		Time.timeScale = 1f;
	}

	public TutorialPanelCom m_panel;

	private List<BaseTutorial> tutorials;

	private int index;

	private BaseTutorial currentTutorial;

	private bool isPlaying;

	private Action finishCb;
}
