using UnityEngine;

/// <summary>
/// A tappable object of the chapter scene: its CollisionsCom routes taps to OnClick.
/// </summary>
public class BaseObjectCom : MonoBehaviour
{
	public CollisionsCom CollisionsCom;

	protected bool hasUnlocked;

	protected float startTime;

	protected virtual void Update()
	{
	}

	public virtual void OnClick()
	{
	}
}
