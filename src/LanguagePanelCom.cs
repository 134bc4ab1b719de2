using UnityEngine;

/// <summary>
/// Inspector-wired references for the language window. A renamed field loses its assigned object in
/// existing prefabs.
/// </summary>
public class LanguagePanelCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Image RootImg; // 0x18
    public UnityEngine.UI.Image TopImg; // 0x20
    public UnityEngine.UI.LayoutGroup ContentLygp; // 0x28
    public UnityEngine.UI.Text TitleTxt; // 0x30
    public UnityEngine.UI.Button CloseBtn; // 0x38
    public UnityEngine.UI.Button LanguageNodeBtn; // 0x40
    public UnityEngine.UI.Image AreaImg; // 0x48
    public UGUIListAdapter Content; // 0x50

    // Methods

    // RVA: 0xA651B4 Offset: 0xA651B4 VA: 0xA651B4
    private void Awake() { }
}
