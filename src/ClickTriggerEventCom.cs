using FenraroLibrary;
using UnityEngine;

public class ClickTriggerEventCom : MonoBehaviour
{
    public Events triggerEvent;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The click sound plays before the configured event fires, so every clicker sounds the same.
    /// </summary>
    private void OnClick()
    {
        AppEntry.Main.SoundMgr.Play(eAudioId.ClickTwo);
        AppEntry.Evt.FireEvent(triggerEvent);
    }
}
