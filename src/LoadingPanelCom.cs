using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loading screen references, assigned in the Inspector.
/// </summary>
public class LoadingPanelCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Image BgImg; // 0x18
    public UnityEngine.UI.Image LoadingImg; // 0x20
    public UnityEngine.UI.Image TitleImg; // 0x28
    public UnityEngine.UI.Text LoadingTitleTxt; // 0x30
    public UnityEngine.UI.Image LoadingBarImg; // 0x38
    public UnityEngine.UI.Image Mask; // 0x40
    /// <summary>
    /// A Slider's range comes from its minValue and maxValue, which can be set in the Inspector.
    /// Check them before passing it a raw progress number.
    /// </summary>
    public UnityEngine.UI.Slider LoadingSliderSld; // 0x48
    public UnityEngine.UI.Text VersionText; // 0x50
    /// <summary>
    /// A DOTweenAnimation component keeps its tween settings on the component in the Inspector, not
    /// in code.
    /// </summary>
    public DOTweenAnimation LogoTween; // 0x58

    // Methods

    // RVA: 0xA6A79C Offset: 0xA6A79C VA: 0xA6A79C
    private void Awake() { }
}
