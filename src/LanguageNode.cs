using UnityEngine;

/// <summary>
/// One row of the language list. UpdateView gets its data as an untyped object, so the caller and
/// this override must agree on the runtime type. A wrong cast only fails at runtime.
/// </summary>
public class LanguageNode : BaseItemAdapter
{
    // Fields
    public LanguageNodeCom m_panel; // 0x30
    private LanguageModel _language; // 0x38

    // Methods

    // RVA: 0xA64378 Offset: 0xA64378 VA: 0xA64378 Slot: 5
    public override void Init(GameObject Gobj) { }

    // RVA: 0xA64448 Offset: 0xA64448 VA: 0xA64448
    private void ChangeLanguage() { }

    // RVA: 0xA6453C Offset: 0xA6453C VA: 0xA6453C Slot: 6
    public override void UpdateView(int index, object param) { }

    // RVA: 0xA64654 Offset: 0xA64654 VA: 0xA64654 Slot: 4
    public override void SetSelect(bool isSelect) { }

    // RVA: 0xA64684 Offset: 0xA64684 VA: 0xA64684 Slot: 8
    public override void Dispose() { }

    // RVA: 0xA646CC Offset: 0xA646CC VA: 0xA646CC
    public LanguageNode() { }
}
