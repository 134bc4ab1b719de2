using UnityEngine;

public class ClickTriggerEventCom : MonoBehaviour
{
    public Events triggerEvent;

    /// <summary>
    /// A tap on the object reaches OnClick through its pointer forwarder.
    /// </summary>
    void Start()
    {
        gameObject.AddComponent<UGUIEventTriggerCom>().onPointerClick = OnClick;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The click sound plays before the configured event fires, so every clicker sounds the same.
    /// The event carries the current chapter and whether the clicked room is the warehouse's.
    /// </summary>
    private void OnClick()
    {
        Mgr.audioMgr.PlaySound("ClickTwo", 1f);
        AppEntry.Evt.FireEvent(triggerEvent, DataStatic.player.CurrentChapter().id, GetComponentInParent<WarehouseCom>() != null);
    }
}
