/*
 * List item adapter for one menu entry. It pairs a MenuNodeCom view with a MenuModel and has
 * callbacks for the gem, produce and cancel buttons. UpdateView takes an index and a parameter.
 */
using UnityEngine;

public class MenuNode : BaseItemAdapter
{
    public MenuNodeCom m_panel;
    MenuModel _menuModel;

    public override void Init(GameObject gameObject)
    {
    }

    #region Event
    void InitEvent()
    {
    }

    void GemBtnCB()
    {
    }

    void ProduceCB()
    {
    }

    void CancelBtn()
    {
    }

    #endregion

    public override void UpdateView(int index, object param)
    {
    }

    void DestoryEvent()
    {
    }

    public override void Dispose()
    {
    }
}
