/*
 * Receives pointer down, up and click events on its own object through Unity's handler interfaces,
 * and keeps a target object that the tutorial sets to its continue button and clears with null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventPermeate : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
	public void SetTarget(GameObject t)
	{
		this.target = t;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
	}

	public void OnPointerUp(PointerEventData eventData)
	{
	}

	public void OnPointerClick(PointerEventData eventData)
	{
	}

	public void OnSubmit(PointerEventData eventData)
	{
	}

	public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
	{
	}

	[SerializeField]
	private GameObject target;
}
