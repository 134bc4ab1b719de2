/*
 * UIObject loading screen that pairs a LoadingPanelCom view with progress state: a current value,
 * a change speed, a fill amount, a finish flag, and a step-check time and gap.
 */
using PririTo;

public class LoadingPanel : UIObject
{
    public LoadingPanelCom m_panel;
    private float currentProgress;
    private float changeProgressSpeed;
    private float fillAmont;
    private bool isFinish;
    private float lastStepSecCheckTime;
    private float oneStepCheckGap;
    /// <summary>
    /// loadIndex and loadEre are kept alongside the progress values as panel state.
    /// </summary>
    private int loadIndex;
    private string loadEre;

    public LoadingPanel() { }

    public override void Init() { }

    private void AddListener() { }

    private void RemoveListener() { }

    private void InitData() { }

    private void OnUpdate() { }

    private void ChangeLoadingTxt() { }

    public float GetProgress() { return 0.0f; }

    public void SetLoadingProgress(float v) { }

    public override void Close() { }
}
