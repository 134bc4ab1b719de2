/*
 * UIObject screen for choosing a language that keeps a LanguagePanelCom view and a list of
 * LanguageModel entries, with separate init, view, event and close steps.
 */
using System.Collections.Generic;
using PririTo;

public class LanguagePanel : UIObject
{
    public LanguagePanelCom m_panel;
    private List<LanguageModel> _languages;

    public LanguagePanel() { }

    public override void Init() { }

    private void InitView() { }

    private void UpdateView(object[] param = null) { }

    private void InitEvent() { }

    private void CloseUI() { }

    private void DestoryEvent() { }

    public override void Close() { }
}
