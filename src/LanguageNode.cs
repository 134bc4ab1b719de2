/*
 * Adapter for one language entry in a list that pairs a LanguageNodeCom view with a LanguageModel
 * and overrides BaseItemAdapter's init, update, select and dispose hooks.
 */
using UnityEngine;

public class LanguageNode : BaseItemAdapter
{
    public LanguageNodeCom m_panel;
    private LanguageModel _language;

    public override void Init(GameObject Gobj) { }

    private void ChangeLanguage() { }

    public override void UpdateView(int index, object param) { }

    public override void SetSelect(bool isSelect) { }

    public override void Dispose() { }

    public LanguageNode() { }
}
