using UnityEngine;

/// <summary>
/// View references for one language row. Keep the field names stable, because renaming one drops
/// the Inspector link in the row prefab.
/// </summary>
public class LanguageNodeCom : MonoBehaviour
{
    // Fields
    public UnityEngine.UI.Text Title;
    public UnityEngine.UI.Button Button;

    // Methods

    private void Awake() { }
}
