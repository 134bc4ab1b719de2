using PririTo;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class PromptPopPanel : UIObject
{
    public PromptPopPanelCom m_panel;
    private List<DOTweenAnimation> _tweens;


    /// <summary>
    /// The message shows over the screen that is up, on a layer of its own.
    /// </summary>
    public PromptPopPanel()
    {
        uiLayer = eUILayer.Top;
    }

    private string showStr;

    private Tween _timer;

    public override void Init()
    {
        base.Init();
        InitView(showStr);
    }




    public static void ShowStr(string showStr)
    {
        // Any open message closes first, so only one pop-up shows at a time.
        var pp = Mgr.uiMgr.Get<PromptPopPanel>();
        if (pp != null)
        {
            pp.closeUI();
        }


        // The view loads on a later frame; Init shows the text then.
        Mgr.uiMgr.Add<PromptPopPanel>().showStr = showStr;
    }

    public void InitView(string str)
    {
        m_panel.TipsTextTxt.text = str;

        transform.localPosition = new Vector3(0, 0, 0);
        transform.localScale = Vector3.one;
        transform.DOPlay();
        // The pop-up closes itself after 2 seconds; its timer goes with it if it closes earlier.
        _timer = DOVirtual.DelayedCall(2f, PopFinish);

        // Integer halves of the screen size: 1080x1920 gives (540, 960).
        transform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
    }

    private void PopFinish()
    {
        closeUI();
    }

    private void closeUI()
    {
        Mgr.uiMgr.Close<PromptPopPanel>();
    }

    private void DestoryEvent()
    {

    }


    public override void Close()
    {
        _timer?.Kill();
        base.Close();
    }
}
