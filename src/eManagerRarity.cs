/// <summary>
/// Three rarities with implicit values: rare 0, epic 1, legend 2.
/// </summary>
public enum eManagerRarity {
    rare,
    epic,
    legend
}
