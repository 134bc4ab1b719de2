/*
 * Turns press and hold into repeated clicks. UGUIEventTriggerCom on the same object reports press
 * and release, Update fires the callback at shrinking gaps while the button is held, and a release
 * fires it once if the press has not. Each fire plays a sound and a DOTween effect keyed to this
 * component.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMultiClickButton : MonoBehaviour
{
	public const float MIN_CLICK_GAP = 0.05f;

	public const float MAX_CLICK_GAP = 0.5f;

	private float lastTriggerTime;

	private float currentGap = MAX_CLICK_GAP;

	public bool isActive = true;

	public Image bg;

	public ParticleSystem clickEff;

	private bool isLongTap;

	private bool isPressed;

	private float startTapTime;

	private Action callback;

	private void Start()
	{
		lastTriggerTime = Time.unscaledTime;
		// Start needs a UGUIEventTriggerCom on this object, and its down and up handlers are
		// replaced here.
		GetComponent<UGUIEventTriggerCom>().onPointerDown = delegate
		{
			OnClickDown(base.gameObject);
		};
		GetComponent<UGUIEventTriggerCom>().onPointerUp = delegate
		{
			OnClickUp(base.gameObject);
		};
	}

	public void SetCallback(Action cb)
	{
		callback = cb;
	}

	private void OnClickDown(GameObject go)
	{
		isPressed = true;
		startTapTime = Time.unscaledTime;
	}

	private void OnClickUp(GameObject go)
	{
		isPressed = false;
		// The next press starts again from the longest gap, whether or not this release fires.
		currentGap = MAX_CLICK_GAP;
		if (!isLongTap)
		{
			// A release fires only if more than 0.05s has passed since the last trigger and the
			// press has not fired already. callback must be set by then.
			if (Time.unscaledTime - lastTriggerTime > MIN_CLICK_GAP && lastTriggerTime < startTapTime)
			{
				lastTriggerTime = Time.unscaledTime;
				currentGap = MAX_CLICK_GAP;
				Mgr.audioMgr.PlaySound("1", 1f);
				PlayEffect();
				callback();
			}
			return;
		}
		// After a hold of 0.3s or more, the release only plays a sound and ends the long-tap state
		// and its effect.
		isLongTap = false;
		Mgr.audioMgr.PlaySound("1", 1f);
		currentGap = MAX_CLICK_GAP;
		if (GetComponent<Animator>() != null)
		{
			GetComponent<Animator>().SetBool("guideLongTap", value: false);
		}
		if (DOTween.IsTweening(this))
		{
			// Completing the effect brings the bg back at its size.
			DOTween.Kill(this, true);
		}
	}

	private void PlayEffect()
	{
		bg.enabled = false;
		DOTween.Kill(this);
		Sequence s = DOTween.Sequence().SetId(this);
		s.Append(bg.rectTransform.DOScale(0.5f, 0.05f));
		s.Join(bg.DOFade(0.6f, 0.05f));
		MonoBehaviour.print("play eff1");
		// Joined at the start of the first step, this tween and the 0.3s shrink after a 0.05s
		// delay make that step last 0.35s, so bg regrows from 0.35s to 0.45s.
		s.Join(clickEff.transform.DOScale(1f, 0.05f).OnStepComplete(delegate
		{
			MonoBehaviour.print("play eff");
			clickEff.Play();
		}));
		s.Join(clickEff.transform.DOScale(0f, 0.3f).SetDelay(0.05f));
		s.Append(bg.rectTransform.DOScale(1f, 0.1f));
		s.SetId(this);
		s.OnComplete(delegate
		{
			bg.enabled = true;
		});
	}

	public void SetActive(bool flag)
	{
		if (flag)
		{
			isActive = true;
			bg.enabled = true;
		}
		else
		{
			isActive = false;
			bg.enabled = false;
		}
	}

	private void Update()
	{
		if (!isActive || !isPressed)
		{
			return;
		}
		// The first frame of a press fires at once if 0.5s has passed since the last trigger.
		if (Time.unscaledTime - lastTriggerTime >= currentGap)
		{
			lastTriggerTime = Time.unscaledTime;
			Mgr.audioMgr.PlaySound("1", 1f);
			PlayEffect();
			callback();
			// Gaps go 0.5, 0.375, 0.281, 0.211, 0.158, 0.119, 0.089, 0.067, then hold at about
			// 0.05.
			currentGap *= 0.75f;
			currentGap = ((!(currentGap < MIN_CLICK_GAP)) ? Mathf.Clamp(currentGap, MIN_CLICK_GAP, MAX_CLICK_GAP) : MIN_CLICK_GAP);
		}
		if (isLongTap)
		{
			return;
		}
		// The guideLongTap flag turns on once the press has lasted 0.3s, and is set to false on
		// each frame before that.
		if (Time.unscaledTime - startTapTime >= 0.3f)
		{
			isLongTap = true;
			if (GetComponent<Animator>() != null)
			{
				GetComponent<Animator>().SetBool("guideLongTap", value: true);
			}
		}
		else if (GetComponent<Animator>() != null)
		{
			MonoBehaviour.print("set false");
			GetComponent<Animator>().SetBool("guideLongTap", value: false);
		}
	}
}
