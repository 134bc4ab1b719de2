using UnityEngine;

/// <summary>
/// View references for one language row. Keep the field names stable, because renaming one drops
/// the Inspector link in the row prefab.
/// </summary>
public class LanguageNodeCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Text Title; // 0x18
    public UnityEngine.UI.Button Button; // 0x20

    // Methods

    // RVA: 0xA646D4 Offset: 0xA646D4 VA: 0xA646D4
    private void Awake() { }
}
