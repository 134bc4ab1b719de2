/*
 * A VIP figure that opens the VIP panel on its first click, switches between idle and walk
 * animations with its emoji shown or hidden to match, and destroys itself five seconds after an
 * OnVipLeave event.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class VipCom : BasePersonCom
{
	protected override void Awake()
	{
		base.Awake();
		this.InitEvent();
		base.CheckDirReset = false;
	}

	protected void InitEvent()
	{
		AppEntry.Evt.AddListener(Events.OnVipLeave, new Action<object[]>(this.OnVipLeave));
	}

	public override void OnClick()
	{
		// hasClicked makes the click one-shot until PlayWalkAnim clears it.
		if (this.hasClicked)
		{
			return;
		}
		this.hasClicked = true;
		this.emoji.gameObject.SetActive(false);
		if (Mgr.uiMgr.Get<VIPPanel>() == null)
		{
			// The panel is added only when none is open, and it is told to buy on opening.
			Mgr.uiMgr.Add<VIPPanel>().buyOnOpen = true;
		}
	}

	public void PlayIdleAnim()
	{
		// Returns early if the idle flag is already set, so the emoji changes only on the switch
		// into idle, and it shows only after a click.
		if (this.GetAnimatorBool(this.idleAnim))
		{
			return;
		}
		if (this.emoji != null)
		{
			this.emoji.gameObject.SetActive(this.hasClicked);
		}
		this.SetAnimatorBool(this.idleAnim, true);
	}

	public void PlayWalkAnim()
	{
		this.hasClicked = false;
		if (this.emoji != null)
		{
			this.emoji.gameObject.SetActive(false);
		}
		this.SetAnimatorBool(this.moveAnim, true);
	}

	public void PlayEmoji()
	{
		if (this.emoji != null)
		{
			this.emoji.PlayRandomEmoji();
		}
	}

	public void StopEmoji()
	{
	}

	private void OnVipLeave(params object[] param)
	{
		if (this.emoji != null)
		{
			this.emoji.StopLoopRandomEmoji();
		}
		global::UnityEngine.Object.Destroy(base.gameObject, 5f);
	}

	protected void DestroyEvent()
	{
		AppEntry.Evt.RemoveListener(Events.OnVipLeave, new Action<object[]>(this.OnVipLeave));
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		this.DestroyEvent();
		if (this.emoji != null && this.emoji.gameObject != null)
		{
			global::UnityEngine.Object.Destroy(this.emoji.gameObject);
		}
	}

	[NonSerialized]
	private string moveAnim = "VIP_Move";

	[SerializeField]
	private string idleAnim;

	public EmojiCom emoji;

	public bool hasClicked;
}
