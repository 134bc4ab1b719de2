using System;
using DG.Tweening;
using PririTo;
using UnityEngine;

/// <summary>
/// The close animation of a screen whose uiAnim is set: its view shrinks away over
/// UIManager.ANIM_SEC, then the screen closes. Other screens have none and close at once.
/// </summary>
public class UIAnimationStyle
{
    private static readonly UIAnimationStyle shrink = new UIAnimationStyle();

    public static UIAnimationStyle GetUIAnimation(bool uiAnim)
    {
        return uiAnim ? shrink : null;
    }

    public void Close(GameObject view, Action onClosed)
    {
        view.transform.DOScale(Vector3.zero, UIManager.ANIM_SEC).OnComplete(() => onClosed());
    }
}
