using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class AdvicePanel : UIObject
{
    /// <summary>
    /// Holds the panel's buttons, input field and error text.
    /// </summary>
    public AdvicePanelCom m_panel;

    public override void Init()
    {

    }

    /// <summary>
    /// 初始化界面显示
    /// </summary>
    private void InitView()
    {

    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    private void InitEvent()
    {


    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void CloseUI()
    {

    }

    /// <summary>
    /// 发送
    /// </summary>
    private void SendCB()
    {

    }
    
    private void JumpToMail()
    {

    }

    /// <summary>
    /// 销毁绑定的事件
    /// </summary>
    private void DestoryEvent()
    {

    }

    public override void Close()
    {
        // Base close runs first, so anything added below runs after the UIObject close logic has
        // finished.
        base.Close();


    }
}
