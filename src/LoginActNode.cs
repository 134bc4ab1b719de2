using UnityEngine;

/// <summary>
/// Adapter for one daily reward cell. It takes its GameObject both in the constructor and in Init.
/// UpdateView's object param must match the type this override expects.
/// </summary>
public class LoginActNode : BaseItemAdapter
{
    // Fields
    public LoginActNodeCom m_panel; // 0x30
    private LoginActivityModel _info; // 0x38

    // Methods

    // RVA: 0xA6D54C Offset: 0xA6D54C VA: 0xA6D54C
    public LoginActNode(GameObject gameObject) { }

    // RVA: 0xA6D584 Offset: 0xA6D584 VA: 0xA6D584 Slot: 5
    public override void Init(GameObject gameObject) { }

    // RVA: 0xA6D5F0 Offset: 0xA6D5F0 VA: 0xA6D5F0 Slot: 6
    public override void UpdateView(int index, object param) { }

    // RVA: 0xA6DC0C Offset: 0xA6DC0C VA: 0xA6DC0C Slot: 4
    public override void SetSelect(bool isSelect) { }

    // RVA: 0xA6DC50 Offset: 0xA6DC50 VA: 0xA6DC50 Slot: 8
    public override void Dispose() { }
}
