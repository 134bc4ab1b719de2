/*
 * Scene references for one login activity entry: background, top, icon, bottom, IsGet and
 * selection images, title and bottom texts, and a bottom icon image.
 */
using DG.Tweening;
using UnityEngine;

public class LoginActNodeCom : MonoBehaviour
{
    public UnityEngine.UI.Image LoginActNodeImg;
    public UnityEngine.UI.Image TopBgImg;
    public UnityEngine.UI.Image IconImg;
    public UnityEngine.UI.Image BottomImg;
    public UnityEngine.UI.Image IsGetImg;
    public UnityEngine.UI.Image SelectImg;
    public UnityEngine.UI.Text TitleTxt;
    public UnityEngine.UI.Text BotTextTxt;
    public UnityEngine.UI.Image BotIconImg;
    /// <summary>
    /// DOTweenAnimation is the reason DG.Tweening is imported here.
    /// </summary>
    public DOTweenAnimation ShineTween;

    private void Awake() { }
}
