/*
 * Scene references for the login activity panel: a raw image, mask and close buttons, title and
 * top images, and entry nodes.
 */
using UnityEngine;

public class LoginActivityPanelCom : MonoBehaviour
{
    public UnityEngine.UI.RawImage LoginActivityRImg;
    public UnityEngine.UI.Button MaskBtn;
    public UnityEngine.UI.Image TopImg;
    public UnityEngine.UI.Text TitleTxt;
    /// <summary>
    /// This field holds LoginActNode adapter objects instead of LoginActNodeCom components, and its
    /// name is the same as its element type.
    /// </summary>
    public LoginActNode[] LoginActNode;
    /// <summary>
    /// These image and text fields repeat the entry layout of LoginActNodeCom.
    /// </summary>
    public UnityEngine.UI.Image TopBgImg;
    public UnityEngine.UI.Image IconImg;
    public UnityEngine.UI.Image BottomImg;
    public UnityEngine.UI.Image IsGetImg;
    public UnityEngine.UI.Image SelectImg;
    public UnityEngine.UI.Text BotTextTxt;
    public UnityEngine.UI.Image BotIconImg;
    public UnityEngine.UI.Button CloseBtn;

    private void Awake() { }
}
