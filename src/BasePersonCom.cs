using System.Collections.Generic;
using UnityEngine;

public enum WORKSTATE
{
	IDLE,
	WALK
}

/// <summary>
/// A person of the shop floor. Its animator is in one state at a time: setting a state's bool
/// clears the others set through here. The person walks unless its state is an idle one.
/// </summary>
public class BasePersonCom : BaseObjectCom
{
	public bool CheckDirReset = true;

	public WORKSTATE CurWorkState;

	private readonly HashSet<string> states = new HashSet<string>();

	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public bool GetAnimatorBool(string name)
	{
		return GetComponent<Animator>().GetBool(name);
	}

	public void SetAnimatorBool(string name, bool value)
	{
		Animator animator = GetComponent<Animator>();
		if (value)
		{
			foreach (string other in states)
			{
				animator.SetBool(other, false);
			}
			states.Add(name);
			CurWorkState = name.Contains("Idle") ? WORKSTATE.IDLE : WORKSTATE.WALK;
		}
		animator.SetBool(name, value);
	}
}
