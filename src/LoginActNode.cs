/*
 * Adapter for one login activity entry that pairs a LoginActNodeCom view with a
 * LoginActivityModel; it takes a GameObject both in its constructor and in Init.
 */
using UnityEngine;

public class LoginActNode : BaseItemAdapter
{
    public LoginActNodeCom m_panel;
    private LoginActivityModel _info;

    public LoginActNode(GameObject gameObject) { }

    public override void Init(GameObject gameObject) { }

    public override void UpdateView(int index, object param) { }

    public override void SetSelect(bool isSelect) { }

    public override void Dispose() { }
}
