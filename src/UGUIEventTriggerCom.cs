/*
 * Passes the five pointer events of the UI event system on to Action fields, dropping the event
 * data. A field left null makes that event do nothing, and assigning a field with = replaces any
 * earlier handler.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIEventTriggerCom : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
	public Action onPointerDown;

	public Action onPointerClick;

	public Action onPointerEnter;

	public Action onPointerExit;

	public Action onPointerUp;

	public void OnPointerClick(PointerEventData d)
	{
		if (onPointerClick != null)
		{
			onPointerClick();
		}
	}

	public void OnPointerDown(PointerEventData d)
	{
		if (onPointerDown != null)
		{
			onPointerDown();
		}
	}

	public void OnPointerEnter(PointerEventData d)
	{
		if (onPointerEnter != null)
		{
			onPointerEnter();
		}
	}

	public void OnPointerExit(PointerEventData d)
	{
		if (onPointerExit != null)
		{
			onPointerExit();
		}
	}

	public void OnPointerUp(PointerEventData d)
	{
		if (onPointerUp != null)
		{
			onPointerUp();
		}
	}
}
