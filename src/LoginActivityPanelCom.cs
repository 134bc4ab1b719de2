using UnityEngine;

/// <summary>
/// References for the daily login panel, assigned in the Inspector.
/// </summary>
public class LoginActivityPanelCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.RawImage LoginActivityRImg; // 0x18
    public UnityEngine.UI.Button MaskBtn; // 0x20
    public UnityEngine.UI.Image TopImg; // 0x28
    public UnityEngine.UI.Text TitleTxt; // 0x30
    /// <summary>
    /// One entry per reward cell. Reading past Length throws IndexOutOfRangeException.
    /// </summary>
    public LoginActNode[] LoginActNode; // 0x38
    /// <summary>
    /// These fields share names with LoginActNodeCom's fields, but they are separate references on
    /// the panel. Changing one leaves every cell untouched.
    /// </summary>
    public UnityEngine.UI.Image TopBgImg; // 0x40
    public UnityEngine.UI.Image IconImg; // 0x48
    public UnityEngine.UI.Image BottomImg; // 0x50
    public UnityEngine.UI.Image IsGetImg; // 0x58
    public UnityEngine.UI.Image SelectImg; // 0x60
    public UnityEngine.UI.Text BotTextTxt; // 0x68
    public UnityEngine.UI.Image BotIconImg; // 0x70
    public UnityEngine.UI.Button CloseBtn; // 0x78

    // Methods

    // RVA: 0xA6EF90 Offset: 0xA6EF90 VA: 0xA6EF90
    private void Awake() { }
}
