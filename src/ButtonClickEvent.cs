using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button's click event whose listeners get the clicked object: the one the event system
/// selected when the button was pressed.
/// </summary>
public class ButtonClickEvent : Button.ButtonClickedEvent
{
    public void AddListener(Action<GameObject> call)
    {
        AddListener(() => call(EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject));
    }
}
