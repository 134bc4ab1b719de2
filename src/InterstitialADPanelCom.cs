/*
 * Holds inspector-assigned scene references for an interstitial ad panel: description and mask
 * buttons, a centre layout group, title and content texts, left and right images with their close
 * images, an AliceCom, an ad icon, a reward box and a money text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InterstitialADPanelCom : MonoBehaviour
{
    public UnityEngine.UI.Button DescNodeBtn;
    public UnityEngine.UI.LayoutGroup CenterLygp;
    public UnityEngine.UI.Text TitleTxt;
    public UnityEngine.UI.Text ContentTxt;
    public UnityEngine.UI.Image RightImg;
    public UnityEngine.UI.Image LeftImg;
    public UnityEngine.UI.Image LeftCloseImg;
    public UnityEngine.UI.Image RightCloseImg;
    public UnityEngine.UI.Button MaskBtn;
    public AliceCom Alice;
    public UnityEngine.GameObject ADIcon;
    public UnityEngine.GameObject RewardBox;
    public UnityEngine.UI.Text MoneyNum;

    private void Awake() { }
}
