using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase;

public class ExitPanel : UIObject
{
    public ExitPanelCom m_panel;

    public override void Init()
    {
        InitView();
        InitEvent();
    }
    private void InitView()
    {
        UpdateOfflineManager();
    }
    private void InitEvent()
    {
        m_panel.CancelBtn.onClick.AddListener(Cancel);
        m_panel.ExitBtn.onClick.AddListener(Exit);
        m_panel.OfflineMan_Extend.onClick.AddListener(OpenOfflineMan);
        m_panel.CloseBtn.onClick.AddListener(CloseUI);
        AppEntry.Evt.RemoveListener(Events.ExitPanelClose, Close);
        AppEntry.Evt.AddListener(Events.ExitPanelClose, Close);
        AppEntry.Evt.RemoveListener(Events.OnHasOfflineManagerChange, UpdateOfflineManager);
        AppEntry.Evt.AddListener(Events.OnHasOfflineManagerChange, UpdateOfflineManager);
    }
    private void UpdateOfflineManager()
    {
        m_panel.OfflineMan_Desc.text = "离线经济";
        m_panel.OfflineMan_Sold.gameObject.SetActive(false);
        bool isOk = m_panel.offlianMan.Value > 0;
        m_panel.OfflineMan_Desc.text = isOk ? "继续领取" : "领取";
        if (isOk) {
            m_panel.WaitTimeTxt.gameObject.SetActive(true);
            m_panel.WaitTimeTxt.gameObject.SetActive(false);
        }else {
            m_panel.WaitTimeTxt.gameObject.SetActive(false);
        }
    }
    private void Cancel()
    {
        CloseUI();
    }
    private void Exit()
    {
#if UNITY_ANDROID
        Application.Quit();
#endif
    }
    private void OpenOfflineMan()
    {
        Mgr.uiMgr.Close<ExitPanel>();
        Mgr.uiMgr.Add<OfflineManagerPanel>();
    }
    /// <summary>关闭UI</summary>
    private void CloseUI()
    {
        m_panel.RightImg.DOFade(0, 0.1f).SetUpdate(true);
        m_panel.LeftImg.DOFade(0, 0.1f).SetUpdate(true);
        m_panel.LeftImg.gameObject.transform.DOLocalMoveX(m_panel.LeftImg.gameObject.transform.localPosition.x - 100, 0.1f).OnComplete(() => {
            m_panel.LeftImg.gameObject.transform.localPosition = new Vector3(m_panel.LeftImg.gameObject.transform.localPosition.x + 100, m_panel.LeftImg.gameObject.transform.localPosition.y, m_panel.LeftImg.gameObject.transform.localPosition.z);
            m_panel.RightImg.gameObject.transform.DOLocalMoveX(m_panel.RightImg.gameObject.transform.localPosition.x + 100, 0.1f).OnComplete(() => {
                m_panel.RightImg.gameObject.transform.localPosition = new Vector3(m_panel.RightImg.gameObject.transform.localPosition.x - 100, m_panel.RightImg.gameObject.transform.localPosition.y, m_panel.RightImg.gameObject.transform.localPosition.z);
                m_panel.CloseBtn.gameObject.SetActive(false);
                RealClose();
                EventDestory();
            }).SetUpdate(true);
            m_panel.LeftImg.gameObject.transform.DOLocalMoveX(m_panel.LeftImg.gameObject.transform.localPosition.x + 100, 0.1f).SetUpdate(true);
        }).SetUpdate(true);
    }
    /// <summary>销毁事件</summary>
    private void EventDestory()
    {
        AppEntry.Evt.RemoveListener(Events.ExitPanelClose, Close);
        AppEntry.Evt.RemoveListener(Events.OnHasOfflineManagerChange, UpdateOfflineManager);
    }
    public override void Close()
    {
        EventDestory();
    }
}
