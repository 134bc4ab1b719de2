/// <summary>
/// None is -1, which keeps it below the two sources GP (0) and AD (1).
/// </summary>
public enum eInstallRef {
    None = -1,
    GP = 0,
    AD = 1,
}
