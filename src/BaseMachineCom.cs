/*
 * Runs one machine mesh's work cycle as a chain of animation clips. An accepted input calls
 * PlayAnim, which plays the enter clip and routes clip events from animCom into OnAnimEvt. The
 * enter_end event starts the looping work clip and the work timer, and Update plays the exit clip
 * once GetProgress reaches 1. The exit_end event sends a packed item out through outPile, releases
 * collisions and destroys this object, then tells upperMachine, if set, so it can put a fresh mesh
 * in place. Other clip events switch effect objects and sounds, and parentCom must be set before
 * PlayAnim runs because the timing comes from its current mesh.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BaseMachineCom : ReceiverCom
{
	public void PlayAnim()
	{
		// Called without a null check, so onStartPlayAnimCb must already be set, as
		// MachineCom.HookMesh does.
		this.onStartPlayAnimCb();
		this.startTime = Time.time;
		// MachineCom.Update overwrites this every frame with its speed manager's duration once
		// that manager is ready, so this value holds only until then.
		this.targetDuration = this.parentCom.GetCurrentMesh().model.duration;
		this.PlayEnterAnim();
	}

	/// <summary>
	/// Returns the same duration PlayAnim starts from; GetProgress reads such values as
	/// milliseconds.
	/// </summary>
	public float GetFullSec()
	{
		return this.parentCom.GetCurrentMesh().model.duration;
	}

	public float GetProgress()
	{
		// Seconds since enter_end, scaled to milliseconds, over targetDuration. With
		// targetDuration 2000, progress reaches 1 two seconds into the loop. The enter clip's time
		// does not count. With SetAcc's duration of 1, the loop ends after one millisecond, in
		// effect on the next frame.
		return (Time.time - this.startLoopTime) * 1000f / this.targetDuration;
	}

	public void SetMachineType(eMachineType t)
	{
		this.machineType = t;
	}

	protected override void Start()
	{
		base.Start();
	}

	public void SetAnimSpeed(float spd)
	{
		// The three clip names must all exist in anim, because the indexer gives null for a
		// missing clip and setting speed on it throws.
		this.anim[this.enterAnim].speed = spd;
		this.anim[this.workAnim].speed = spd;
		this.anim[this.exitAnim].speed = spd;
	}

	public void SetAnimDuration(float d)
	{
		this.targetDuration = d;
	}

	/// <summary>
	/// Input reaching the mesh starts its work cycle, unless it is already working.
	/// </summary>
	public override void Receive(int num, Vector3 pos)
	{
		if (!this.isWorking)
		{
			this.PlayAnim();
		}
	}

	private void PlayEnterAnim()
	{
		// The handler is set each time the enter clip plays, so the events of all three clips
		// reach OnAnimEvt for this mesh.
		this.animCom.onAnimEvtCb = new AnimEvtCb(this.OnAnimEvt);
		this.anim.Play(this.enterAnim);
	}

	private void OnAnimEvt(string evt)
	{
		switch (evt)
		{
		// isWorking turns true only here. During the enter clip, Receive alone would allow a
		// second PlayAnim, but CanReceive refuses because anim.isPlaying is true.
		case ENTER_ANIM_END_EVT:
			this.anim.Play(this.workAnim);
			this.startLoopTime = Time.time;
			this.isWorking = true;
			this.isLoopWorking = true;
			break;
		case WORK_CASE_EVT:
			this.onCreateProductCb(this);
			break;
		case EXIT_ANIM_END_EVT:
			// The out pile is loaded and told to send before Destroy. Destroy takes effect at the
			// end of the frame, so upperMachine can still find this mesh as its currentMesh while
			// cloning it.
			this.outPile.GetComponent<ReceiverCom>().SetReceiveResNum(ePropId.Packed);
			this.outPile.GetComponent<OutPileCom>().ToSend();
			this.CollisionsCom.Release();
			UnityEngine.Object.Destroy(this.gameObject);
			if (this.upperMachine != null)
			{
				this.upperMachine.OnCurrentMachineDestroy();
			}
			break;
		case "wash_clean":
			if (this.CleanEffect != null)
			{
				this.CleanEffect.SetActive(true);
			}
			break;
		case "wash_open":
			if (this.SoapEffect == null)
			{
				Mgr.audioMgr.PlaySound("107", 1f);
			}
			break;
		case "wash_close":
			if (this.CleanEffect != null)
			{
				this.CleanEffect.SetActive(false);
			}
			break;
		case "cut_4":
			Mgr.audioMgr.PlaySound("72", 1f);
			// Each cut event lights one effect slot: cut_4 the first through cut_1 the fourth. The
			// count check lets a shorter effObjects list skip slots, and cut_collection hides them
			// all again.
			if (this.effObjects.Count > 0 && this.effObjects[0] != null)
			{
				this.effObjects[0].SetActive(true);
			}
			break;
		case "cut_3":
			Mgr.audioMgr.PlaySound("72", 1f);
			if (this.effObjects.Count > 1 && this.effObjects[1] != null)
			{
				this.effObjects[1].SetActive(true);
			}
			break;
		case "cut_2":
			Mgr.audioMgr.PlaySound("72", 1f);
			if (this.effObjects.Count > 2 && this.effObjects[2] != null)
			{
				this.effObjects[2].SetActive(true);
			}
			break;
		case "cut_1":
			Mgr.audioMgr.PlaySound("72", 1f);
			if (this.effObjects.Count > 3 && this.effObjects[3] != null)
			{
				this.effObjects[3].SetActive(true);
			}
			break;
		case "cut_crush":
			Mgr.audioMgr.PlaySound("73", 1f);
			break;
		case "cut_collection":
			Mgr.audioMgr.PlaySound("76", 1f);
			for (int i = 0; i < this.effObjects.Count; i++)
			{
				if (this.effObjects[i] != null)
				{
					this.effObjects[i].SetActive(false);
				}
			}
			break;
		default:
			// Unknown events end here. Only these two names, with an upperMachine set, give a gem,
			// and only while that machine's lvTableId is below 9.
			if (this.upperMachine != null && (evt == "work_goto_diamond" || evt == "washroll_aloneAction"))
			{
				SoLogger.Log(string.Concat(new string[]
				{
					"LogicCom Work! time:",
					Time.time.ToString(),
					"   machineType :",
					this.machineType.ToString(),
					"  evtName:",
					evt,
					"  thisId:",
					this.parentCom.GetId().ToString(),
					" upp id:",
					this.upperMachine.GetId().ToString()
				}), "dropdiamonds");
				if (this.upperMachine.model.lvTableId < 9)
				{
					this.upperMachine.CreateFortune();
				}
			}
			break;
		}
		// Logged for every event, unknown ones included.
		SoLogger.Log(string.Concat(new string[]
		{
			" anim evt:",
			evt,
			"  gameObj:",
			base.gameObject.name,
			"  machineType:",
			this.machineType.ToString(),
			"   time:",
			Time.time.ToString()
		}), "animevt");
	}

	public void PlayUpgradeEff()
	{
		// Restarts from time 0 only when not already playing, so repeated calls during playback
		// are ignored.
		if (this.parentCom.unlockEff != null && !this.parentCom.unlockEff.isPlaying)
		{
			this.parentCom.unlockEff.time = 0f;
			this.parentCom.unlockEff.Play(false);
		}
	}

	public void PlayUnlockEff()
	{
		if (!this.parentCom.unlockEff.isPlaying)
		{
			this.parentCom.unlockEff.time = 0f;
			this.parentCom.unlockEff.Play(false);
		}
	}

	private bool IsFinished()
	{
		// isWorking is never cleared in this class. A mesh becomes free again only by being
		// replaced with a fresh copy through MachineCom.OnCurrentMachineDestroy.
		return !this.anim.isPlaying && !this.isWorking;
	}

	public bool IsWorking()
	{
		return this.isWorking;
	}

	public void SetUnlock(bool unlocked)
	{
		this.isUnlocked = unlocked;
	}

	/// <summary>
	/// Only an unlocked mesh that is not playing or working takes input.
	/// </summary>
	public override bool CanReceive()
	{
		return this.isUnlocked && this.IsFinished();
	}

	private void Update()
	{
		if (this.animCom == null)
		{
			return;
		}
		if (this.anim == null)
		{
			SoLogger.LogError("anim error" + base.name, null);
			return;
		}
		if (this.loopWorkerCounter != null)
		{
			this.loopWorkerCounter.gameObject.SetActive(this.isWorking);
		}
		// The work loop lasts targetDuration; then the exit clip plays, and its "exit_end" hands
		// the output on.
		if (this.isLoopWorking && this.GetProgress() >= 1f)
		{
			this.isLoopWorking = false;
			this.anim.Play(this.exitAnim);
		}
	}

	public Animation anim;

	public AnimCom animCom;

	public BasePileCom outPile;

	public bool isLoopWorking;

	public bool isWorking;

	public Transform outPos;

	public eMachineType machineType;

	private float startTime;

	/// <summary>
	/// Set at enter_end; GetProgress measures from it.
	/// </summary>
	private float startLoopTime;

	/// <summary>
	/// In milliseconds as GetProgress reads it. PlayAnim and SetAnimDuration write it, the latter
	/// through MachineCom each frame.
	/// </summary>
	public float targetDuration;

	public string enterAnim;

	public string workAnim;

	public string exitAnim;

	/// <summary>
	/// Event names the clips must fire; OnAnimEvt matches them.
	/// </summary>
	public const string ENTER_ANIM_END_EVT = "enter_end";

	public const string WORK_CASE_EVT = "case";

	public const string EXIT_ANIM_END_EVT = "exit_end";

	public Action<BaseMachineCom> onCreateProductCb;

	public Action onStartPlayAnimCb;

	/// <summary>
	/// The machine this mesh belongs to, and the one told when the mesh is done.
	/// </summary>
	public MachineCom parentCom;

	/// <summary>
	/// May be null. It is told when this mesh is destroyed, and it is the machine that gains a gem
	/// on the diamond events.
	/// </summary>
	public MachineCom upperMachine;

	public CollisionsCom CollisionsCom;

	public GameObject CleanEffect;

	public GameObject SoapEffect;

	/// <summary>
	/// Slot order is fixed by the cut events: index 0 for cut_4 up to index 3 for cut_1.
	/// </summary>
	public List<GameObject> effObjects;

	public Transform loopWorkerCounter;

	/// <summary>
	/// Starts false, so a mesh takes no input until MachineCom.RefreshUnlock or
	/// OnCurrentMachineDestroy calls SetUnlock.
	/// </summary>
	private bool isUnlocked;

	/// <summary>
	/// The mesh works to its machine's model.
	/// </summary>
	public MachineModel model
	{
		get { return this.parentCom.model; }
	}
}
