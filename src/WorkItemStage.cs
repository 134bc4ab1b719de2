/// <summary>
/// Work item stages with implicit values: Upgrading 0, Nomarl 1, UpgradeEnd 2.
/// </summary>
public enum WorkItemStage {
    Upgrading,
    Nomarl,
    UpgradeEnd,
}
