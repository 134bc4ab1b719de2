using DG.Tweening;
using UnityEngine;

/// <summary>
/// A tappable object of the chapter scene: its CollisionsCom routes taps to OnClick.
/// </summary>
public class BaseObjectCom : MonoBehaviour
{
	public CollisionsCom CollisionsCom;

	protected bool hasUnlocked;

	protected float startTime;

	/// <summary>
	/// Whether a guide keeps pointing at the object; a guide's body goes under its top node.
	/// </summary>
	public bool AlwaysPoint;

	public Transform topNodeTransform;

	protected virtual void Update()
	{
	}

	public virtual void OnClick()
	{
	}

	/// <summary>
	/// A locked object: it is not unlocked until something unlocks it.
	/// </summary>
	public void SetLock()
	{
		hasUnlocked = false;
	}

	/// <summary>
	/// The unlocked building springs back from double size.
	/// </summary>
	protected void BackEffAni(GameObject go)
	{
		go.transform.localScale = Vector3.one * 2f;
		go.transform.DOScale(1f, 0.25f);
	}

	/// <summary>
	/// The object shows and grows from nothing.
	/// </summary>
	protected void ShowEffAni(GameObject go)
	{
		go.SetActive(true);
		OpenAniWork(go.transform);
	}

	/// <summary>
	/// The object hops up half a unit and back, to show a guide points at it.
	/// </summary>
	public void JumpEffect()
	{
		transform.DOLocalMoveY(transform.localPosition.y + 0.5f, 0.15f).SetLoops(2, LoopType.Yoyo);
	}

	protected void OpenAniWork(Transform t)
	{
		t.localScale = Vector3.zero;
		t.DOScale(1f, 0.25f);
	}
}
