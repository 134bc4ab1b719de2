using UnityEngine;
using UnityEngine.UI;
using PririTo;
using System.Numerics;

/// <summary>
/// 广告模块-UI界面名称为：MoneyPanel
/// </summary>
public class MoneyPanel : UIObject
{

    public MoneyPanelCom m_panel;
    private BigInteger money = 0;
    /// <summary>
    /// 构造函数
    /// </summary>
    public MoneyPanel() {
        InitConfig("MoneyPanel");
    }
    /// <summary>
    /// 打开广告面板
    /// </summary>
    public static void AddMoneyPanel()
    {
        Mgr.uiMgr.Add<MoneyPanel>();
    }

    public override void Init()
    {
        customMono = true;
        InitView();
        InitEvent();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    private void InitView() {
       
    }
    /// <summary>
    /// 绑定事件
    /// </summary>
    private void InitEvent() {
        // Confirm, cancel and close all end in CloseUI, which closes the panel through UIMan.
        m_panel.ConfirmBtn.onClick.AddListener(ADbtnOnclick);
        m_panel.CancelBtn.onClick.AddListener(CancelCB);
        m_panel.CloseBtn.onClick.AddListener(CancelCB);
    }
    /// <summary>
    /// 点击看广告按钮回调
    /// </summary>
    private void ADbtnOnclick()
    {
        CloseUI();
    }
    /// <summary>
    /// 取消按钮和关闭按钮功能回调函数
    /// </summary>
    private void CancelCB() {
        CloseUI();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    private void CloseUI()
    {
        Mgr.uiMgr.Close<MoneyPanel>();
    }
    /// <summary>
    /// 删除事件
    /// </summary>
    private void DestoryEvents() {
       
    }
    /// <summary>
    /// 关闭销毁广告界面
    /// </summary>
    public override void Close()
    {
        DestoryEvents();
        base.Close();
    }
}
