/*
 * Shows short-lived text tips above other UI. Show(info) fades a tip in, starts fading it out at 2
 * seconds, then fades the whole object through a CanvasGroup and destroys it at 2.6 seconds.
 * Show(info, time) slides the tip down from y 600 and destroys it after 2 seconds without fading.
 */
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : UIObject
{
    public TipPanelCom m_panel;

    public override void Init()
    {
        base.Init();

        InitData();

        activeState = true;
    }

    private void InitData()
    {
    }

    public override void Close()
    {
        base.Close();

        activeState = false;
    }

    /// <summary>
    /// Tips still alive; Show adds each one and both DestroyRoot overloads remove it just before
    /// destroying it.
    /// </summary>
    private static List<GameObject> roots = new List<GameObject>();

    public static void Show(string info)
    {
        var item = Mgr.uiMgr.Add("PanelTip");
        var com = item.GetComponent<TipPanelCom>();

        Extend.SetValueToAllComponentChildren(com.InfoRoot, info);

        item.transform.SetAsLastSibling();
        roots.Add(item);

        com.BGImg.color = new Color(com.BGImg.color.r, com.BGImg.color.g, com.BGImg.color.b, 0f);
        com.InfoTxt.color = new Color(com.InfoTxt.color.r, com.InfoTxt.color.g, com.InfoTxt.color.b, 0f);
        // Background alpha follows value / 6, so it peaks at 4 / 6, about 0.67, while the text
        // reaches full opacity.
        DOVirtual.Float(0, 4f, 0.3f, (value) => com.BGImg.color = new Color(com.BGImg.color.r, com.BGImg.color.g,
                com.BGImg.color.b, value / 6))
            .SetEase(Ease.InOutSine);
        DOVirtual.Float(0, 1f, 0.3f,
            (value) => com.InfoTxt.color = new Color(com.InfoTxt.color.r, com.InfoTxt.color.g,
                com.InfoTxt.color.b, value)).SetEase(Ease.InOutSine);
        DOVirtual.DelayedCall(2f, () =>
        {
            DOVirtual.Float(4f, 0, 1f, (value) => com.BGImg.color = new Color(com.BGImg.color.r, com.BGImg.color.g,
                    com.BGImg.color.b, value / 6))
                .SetEase(Ease.InOutSine);
            DOVirtual.Float(1f, 0, 1f,
                (value) => com.InfoTxt.color = new Color(com.InfoTxt.color.r, com.InfoTxt.color.g,
                    com.InfoTxt.color.b, value)).SetEase(Ease.InOutSine);
        }).SetEase(Ease.InOutQuad);

        // Fires while the 1 second fade-out begun at 2 seconds is still running; the object is
        // gone 0.5 seconds later.
        DOVirtual.DelayedCall(2.1f, () =>
        {
            DestroyRoot(item);
        });
    }

    private static void DestroyRoot(GameObject root)
    {
        if (root != null)
        {
            var canvasGroup = root.transform.GetComponent<CanvasGroup>();
            // Fades the tip and all its children together; a CanvasGroup is added when the prefab
            // lacks one.
            if (canvasGroup == null)
                canvasGroup = root.AddComponent<CanvasGroup>();
            canvasGroup.DOFade(endValue: 0f, duration: 0.5f).SetEase(Ease.InOutSine);
            DOVirtual.DelayedCall(0.5f, () =>
            {
                if (roots.Contains(root))
                    roots.Remove(root);
                if (!ReferenceEquals(root, null))
                    Destroy(root);
            });
        }
    }

    public static void Show(string info, float time)
    {
        var item = Mgr.uiMgr.Add("PanelTip");
        var com = item.GetComponent<TipPanelCom>();


        Extend.SetValueToAllComponentChildren(com.InfoRoot, info);

        item.transform.localPosition = new Vector3(0, 600, 0);
        item.transform.SetAsLastSibling();
        roots.Add(item);
        // On a 1920 pixel tall screen the target is y = -441.6, measured from the parent's origin.
        var d = Screen.height * 0.23f;
        item.transform.DOLocalMoveY(-d, time);
        // The 2 second delay ignores time, so a slide longer than 2 seconds is destroyed before it
        // ends.
        DOVirtual.DelayedCall(2f, () => { DestroyRoot(item, time); });
    }

    private static void DestroyRoot(GameObject root, float time)
    {
        if (root != null)
        {
            if (root != null)
            {
                if (roots.Contains(root))
                    roots.Remove(root);
                if (!ReferenceEquals(root, null))
                    Destroy(root);
            }
        }
    }
}
