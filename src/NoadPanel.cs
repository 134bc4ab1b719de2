using UnityEngine;
using UnityEngine.UI;
using PririTo;
/// <summary>
/// 广告模块-UI界面名称为：NoadPanel
/// </summary>
public class NoadPanel : UIObject
{
    /// <summary>
    /// Static, so it is shared by every instance. It turns false after a no-ad request succeeds and
    /// stays false for the process.
    /// </summary>
    public static bool CanShow = true;
    public NoadPanelCom m_panel;
    private System.Action _callback;
    /// <summary>
    /// 构造函数
    /// </summary>
    public NoadPanel() {
        InitConfig("NoadPanel");
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        // Uses whatever _callback already holds; InitView can also be called directly to set it.
        InitView(_callback);
    }
    /// <summary>
    /// 显示去广告
    /// </summary>
    public static void ShowView(System.Action cb) {
        // The view loads on a later frame; Init hands cb on to InitView.
        Mgr.uiMgr.Add<NoadPanel>()._callback = cb;
    }

    /// <summary>
    /// 初始化去广告面板
    /// </summary>
    public void InitView(System.Action cb)
    {
        _callback = cb;
        InitEvent();
    }
    /// <summary>
    /// 绑定事件
    /// </summary>
    private void InitEvent() {
        AppEntry.Evt.AddListener(Events.UpdateNoadBtnByTime, UpdateNoadBtn);
        m_panel.CancelBtn.onClick.AddListener(CancelCB);
        m_panel.LearnMoreBtn.onClick.AddListener(MoreCB);
        m_panel.CloseBtn.onClick.AddListener(CancelCB);
    }
    /// <summary>
    /// 更新第二个按钮的倒计时数字
    /// </summary>
    /// <param name="param"></param>
    private void UpdateNoadBtn(object[] param = null) {
        // Reads the seconds from param[1], and param[0] is ignored. The text goes to the second
        // child of LearnMoreBtn, e.g. 5 gives "NO AD:5s".
        m_panel.LearnMoreBtn.transform.GetChild(1).GetComponent<Text>().text = string.Format("NO AD:{0}s", param[1].ToString());
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    private void CloseUI()
    {
        Mgr.uiMgr.Close<NoadPanel>();
    }
    /// <summary>
    /// 取消按钮和关闭按钮功能回调函数
    /// </summary>
    private void CancelCB() {
        // The callback runs even when the offer is declined, so the caller always continues.
        _callback?.Invoke();
        CloseUI();
    }
    /// <summary>
    /// (开启免广告功能回调函数）
    /// </summary>
    private void MoreCB() {
        // On success the static flag is cleared and UpdateNoAdShow is broadcast; _callback is also
        // handed on to RequestNoADView.
        Mgr.adMgr.RequestNoADView(transform, () =>
        {
            CanShow = false;
            AppEntry.Evt.FireEvent(Events.UpdateNoAdShow, null);
        },false, _callback);
    }
    /// <summary>
    /// 删除事件
    /// </summary>
    private void DestoryEvent() {
        AppEntry.Evt.RemoveListener(Events.UpdateNoadBtnByTime, UpdateNoadBtn);
    }
    /// <summary>
    /// 关闭销毁去广告界面
    /// </summary>
    public override void Close()
    {
        // Drops the countdown listener so the closed panel gets no more text updates.
        DestoryEvent();
        Mgr.uiMgr.Close<NoadPanel>();//删除GUI上的组件
        base.Close();
    }
}
