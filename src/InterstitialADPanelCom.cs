using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the interstitial ad panel's scene references. Unity serializes these public fields and
/// they are wired in the Inspector, so renaming one clears its link in any prefab already using it.
/// </summary>
public class InterstitialADPanelCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Button DescNodeBtn; // 0x18
    public UnityEngine.UI.LayoutGroup CenterLygp; // 0x20
    public UnityEngine.UI.Text TitleTxt; // 0x28
    public UnityEngine.UI.Text ContentTxt; // 0x30
    public UnityEngine.UI.Image RightImg; // 0x38
    public UnityEngine.UI.Image LeftImg; // 0x40
    public UnityEngine.UI.Image LeftCloseImg; // 0x48
    public UnityEngine.UI.Image RightCloseImg; // 0x50
    public UnityEngine.UI.Button MaskBtn; // 0x58
    public AliceCom Alice; // 0x60
    public UnityEngine.GameObject ADIcon; // 0x68
    /// <summary>
    /// RewardBox and ADIcon are whole GameObjects, so showing or hiding one also shows or hides all
    /// of its children.
    /// </summary>
    public UnityEngine.GameObject RewardBox; // 0x70
    public UnityEngine.UI.Text MoneyNum; // 0x78

    // Methods

    // RVA: 0x755440 Offset: 0x755440 VA: 0x755440
    private void Awake() { }
}
