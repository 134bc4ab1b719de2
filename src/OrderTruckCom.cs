/*
 * Runs an order van along Curvy splines and handles its cargo display and door. StartRun stores an
 * arrival callback and follows a spline. Reaching point id 2 marks the order finished, calls the
 * callback and empties the shared box collection and its saved count. A click opens the door
 * unless the order is finished, the door is already open or the stage index is 7. FinishLoadAndGo
 * closes the door after one second while the van leaves on the second van spline.
 */
using System;
using DG.Tweening;
using FluffyUnderware.Curvy;
using TMPro;
using UnityEngine;

public class OrderTruckCom : CurvySplineRunerCom
{
	public void StartRun(CurvySpline spl, Action cb)
	{
		this.onArrivePointCb = cb;
		this.Go(spl);
	}

	public void ShowFinishIcon(bool show)
	{
		this.finishIcon.SetActive(show);
	}

	public void AddCase(ePropId t, int n)
	{
		// The count is stored for any type, but only Packed collects boxes from the shared
		// collection.
		this.caseNum = n;
		if (t == ePropId.Packed)
		{
			PackPropCollectionCom commonBoxCollectionCom = Managers.harvest.packContainer.commonBoxCollectionCom;
			commonBoxCollectionCom.SetCollectionNumber(1, true);
			this.currentCases = commonBoxCollectionCom.CollectProps();
			return;
		}
	}

	public void HideProgress()
	{
		this.progressTxt.gameObject.SetActive(false);
	}

	public void SetProgress(int current, int target)
	{
		this.progressTxt.gameObject.SetActive(true);
		this.finishIcon.gameObject.SetActive(false);
		this.progressTxt.SetText(string.Concat(new string[]
		{
			"<color=#FFFFFF",
			"><size=60>",
			current.ToString(),
			"/",
			target.ToString(),
			"</size></color>"
		}));
	}

	public PropInfo GetAllCases()
	{
		return null;
	}

	public int CurrentCaseNum()
	{
		return this.caseNum;
	}

	public void PlayOpenDoorAnim()
	{
		this.anim.Play(OPEN_DOOR_ANIM);
		AnimationState animationState = this.anim[OPEN_DOOR_ANIM];
		// Jumping to the clip's end and sampling poses the door fully open at once. Disabling the
		// state then keeps the clip from playing on.
		animationState.time = animationState.length;
		this.anim.Sample();
		animationState.enabled = false;
		this.doorIsOpend = true;
	}

	public void PlayCloseDoorAnim()
	{
		// Stopping first releases the open pose; the close clip is then played and its frame 0
		// sampled.
		this.anim.Stop();
		this.anim.Play(CLOSE_DOOR_ANIM);
		AnimationState animationState = this.anim[CLOSE_DOOR_ANIM];
		animationState.time = 0f;
		this.anim.Sample();
		animationState.enabled = false;
		this.doorIsOpend = false;
	}

	public void Reset()
	{
		this.caseNum = 0;
		this.finishIcon.SetActive(false);
		this.progressTxt.SetText("");
	}

	public void FinishLoadAndGo()
	{
		Sequence sequence = DOTween.Sequence();
		// The sequence runs on its own while StartRun begins at once, so the door closes a second
		// after the van starts moving. No arrival callback is passed.
		sequence.AppendInterval(1f).AppendCallback(new TweenCallback(this.PlayCloseDoorAnim));
		this.StartRun(this.cms.vanSplineGroup.Splines[1], null);
	}

	public override void OnReachPoint(int id)
	{
		base.OnReachPoint(id);
		if (id == TARGET_POINT_ID)
		{
			this.finisheOrder = true;
			if (this.onArrivePointCb != null)
			{
				this.onArrivePointCb();
			}
			PackPropCollectionCom commonBoxCollectionCom = Managers.harvest.packContainer.commonBoxCollectionCom;
			commonBoxCollectionCom.RemoveAll();
			// The saved count goes to 0 so that a reload also starts with an empty collection.
			PlayerPrefs.SetInt(commonBoxCollectionCom.GetPropInfoDataKey(), 0);
		}
	}

	public override void OnClick()
	{
		if (this.finisheOrder)
		{
			return;
		}
		if (Managers.stage.currentStage.index == 7)
		{
			return;
		}
		if (this.doorIsOpend)
		{
			return;
		}
		Mgr.audioMgr.PlaySound("46", 1f);
		this.PlayOpenDoorAnim();
		Managers.harvest.packContainer.commonBoxCollectionCom.gameObject.SetActive(false);
	}

	public AnimCom animCom;

	public Animation anim;

	public Action onArrivePointCb;

	public const float NORMAL_SPEED = 28f;

	public const int TARGET_POINT_ID = 2;

	public const string OPEN_DOOR_ANIM = "van_opendoor_anim";

	public const string CLOSE_DOOR_ANIM = "van_closedoor_anim";

	public PropInfo currentCases;

	public TextMeshPro progressTxt;

	public GameObject finishIcon;

	public int caseNum;

	private bool doorIsOpend;

	/// <summary>
	/// Once set at the target point, clicks on the van do nothing.
	/// </summary>
	public bool finisheOrder;
}
