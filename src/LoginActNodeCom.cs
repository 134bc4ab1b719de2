using DG.Tweening;
using UnityEngine;

/// <summary>
/// View references for one reward cell, wired in the Inspector.
/// </summary>
public class LoginActNodeCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Image LoginActNodeImg; // 0x18
    public UnityEngine.UI.Image TopBgImg; // 0x20
    public UnityEngine.UI.Image IconImg; // 0x28
    public UnityEngine.UI.Image BottomImg; // 0x30
    public UnityEngine.UI.Image IsGetImg; // 0x38
    public UnityEngine.UI.Image SelectImg; // 0x40
    public UnityEngine.UI.Text TitleTxt; // 0x48
    public UnityEngine.UI.Text BotTextTxt; // 0x50
    public UnityEngine.UI.Image BotIconImg; // 0x58
    /// <summary>
    /// ShineTween's timing and easing are set on the DOTweenAnimation component, not here.
    /// </summary>
    public DOTweenAnimation ShineTween; // 0x60

    // Methods

    // RVA: 0xA6DC58 Offset: 0xA6DC58 VA: 0xA6DC58
    private void Awake() { }
}
