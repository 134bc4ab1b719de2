/*
 * Scene references for the language panel: a root image, a top image, an area image, a layout
 * group, a title, close and node buttons, and a list.
 */
using UnityEngine;

public class LanguagePanelCom : MonoBehaviour
{
    public UnityEngine.UI.Image RootImg;
    public UnityEngine.UI.Image TopImg;
    public UnityEngine.UI.LayoutGroup ContentLygp;
    public UnityEngine.UI.Text TitleTxt;
    public UnityEngine.UI.Button CloseBtn;
    public UnityEngine.UI.Button LanguageNodeBtn;
    public UnityEngine.UI.Image AreaImg;
    /// <summary>
    /// Unlike the other fields, Content is a UGUIListAdapter rather than a built-in Unity UI
    /// component.
    /// </summary>
    public UGUIListAdapter Content;

    private void Awake() { }
}
