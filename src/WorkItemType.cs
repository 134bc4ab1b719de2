/// <summary>
/// Work item kinds numbered from 1, so the default value 0 names no member.
/// </summary>
public enum WorkItemType {
    FactionItem = 1,
    Souvenir = 2,
    Gem = 3,
    SpecialBox = 4,
}
