/// <summary>
/// Two script kinds with implicit values: UIPanel is 0 and ListItemAdapter is 1.
/// </summary>
public enum UIScriptType {
    UIPanel,
    ListItemAdapter,
}
