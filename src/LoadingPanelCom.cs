/*
 * Scene references for the loading screen: background, loading, title, bar and mask images, a
 * loading title text, a progress Slider and a version text.
 */
using DG.Tweening;
using UnityEngine;

public class LoadingPanelCom : MonoBehaviour
{
    public UnityEngine.UI.Image BgImg;
    public UnityEngine.UI.Image LoadingImg;
    public UnityEngine.UI.Image TitleImg;
    public UnityEngine.UI.Text LoadingTitleTxt;
    public UnityEngine.UI.Image LoadingBarImg;
    public UnityEngine.UI.Image Mask;
    public UnityEngine.UI.Slider LoadingSliderSld;
    public UnityEngine.UI.Text VersionText;
    /// <summary>
    /// DG.Tweening is imported for the DOTweenAnimation type of this field.
    /// </summary>
    public DOTweenAnimation LogoTween;

    private void Awake() { }
}
