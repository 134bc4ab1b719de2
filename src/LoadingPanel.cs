using PririTo;

/// <summary>
/// Loading screen logic. GetProgress and SetLoadingProgress are the public ways to read and drive
/// the progress bar from outside this class.
/// </summary>
public class LoadingPanel : UIObject
{
    // Fields
    public LoadingPanelCom m_panel; // 0x38
    private float currentProgress; // 0x40
    private float changeProgressSpeed; // 0x44
    private float fillAmont; // 0x48
    private bool isFinish; // 0x4C
    private float lastStepSecCheckTime; // 0x50
    private float oneStepCheckGap; // 0x54
    private int loadIndex; // 0x58
    private string loadEre; // 0x60

    // Methods

    // RVA: 0xA69C00 Offset: 0xA69C00 VA: 0xA69C00
    public LoadingPanel() { }

    // RVA: 0xA69C38 Offset: 0xA69C38 VA: 0xA69C38 Slot: 5
    public override void Init() { }

    // RVA: 0xA6A090 Offset: 0xA6A090 VA: 0xA6A090
    private void AddListener() { }

    // RVA: 0xA6A138 Offset: 0xA6A138 VA: 0xA6A138
    private void RemoveListener() { }

    // RVA: 0xA69CAC Offset: 0xA69CAC VA: 0xA69CAC
    private void InitData() { }

    // RVA: 0xA6A1E0 Offset: 0xA6A1E0 VA: 0xA6A1E0
    private void OnUpdate() { }

    // RVA: 0xA6A470 Offset: 0xA6A470 VA: 0xA6A470
    private void ChangeLoadingTxt() { }

    // RVA: 0xA6A620 Offset: 0xA6A620 VA: 0xA6A620
    public float GetProgress() { return 0.0f; }

    // RVA: 0xA6A628 Offset: 0xA6A628 VA: 0xA6A628
    public void SetLoadingProgress(float v) { }

    // RVA: 0xA6A680 Offset: 0xA6A680 VA: 0xA6A680 Slot: 8
    public override void Close() { }
}
