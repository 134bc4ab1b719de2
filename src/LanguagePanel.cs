using System.Collections.Generic;
using PririTo;

/// <summary>
/// Language picker window on the UIObject base. UpdateView's param defaults to null, so it can be
/// called with no arguments and must accept a null array.
/// </summary>
public class LanguagePanel : UIObject
{
    // Fields
    public LanguagePanelCom m_panel; // 0x38
    private List<LanguageModel> _languages; // 0x40

    // Methods

    // RVA: 0xA647B8 Offset: 0xA647B8 VA: 0xA647B8
    public LanguagePanel() { }

    // RVA: 0xA647E4 Offset: 0xA647E4 VA: 0xA647E4 Slot: 5
    public override void Init() { }

    // RVA: 0xA64974 Offset: 0xA64974 VA: 0xA64974
    private void InitView() { }

    // RVA: 0xA64C10 Offset: 0xA64C10 VA: 0xA64C10
    private void UpdateView(object[] param = null) { }

    // RVA: 0xA64DA0 Offset: 0xA64DA0 VA: 0xA64DA0
    private void InitEvent() { }

    // RVA: 0xA64ED8 Offset: 0xA64ED8 VA: 0xA64ED8
    private void CloseUI() { }

    // RVA: 0xA64FD4 Offset: 0xA64FD4 VA: 0xA64FD4
    private void DestoryEvent() { }

    // RVA: 0xA650B8 Offset: 0xA650B8 VA: 0xA650B8 Slot: 8
    public override void Close() { }
}
