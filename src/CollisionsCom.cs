using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The tappable part of a scene object: a tap on it goes to the BaseObjectCom above it, until
/// Release.
/// </summary>
public class CollisionsCom : MonoBehaviour, IPointerClickHandler
{
	private bool released;

	public void OnPointerClick(PointerEventData eventData)
	{
		if (released)
		{
			return;
		}
		var owner = GetComponentInParent<BaseObjectCom>();
		if (owner != null)
		{
			owner.OnClick();
		}
	}

	public void Release()
	{
		released = true;
	}
}
