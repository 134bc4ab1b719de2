/// <summary>
/// The PlayerPrefs key each saved record is kept under, by name.
/// </summary>
public enum eKeys
{
    Record,
    PlayerInfo,
    PlayerRecordInfo,
    TutorialInfo,
    ShopInfo,
    SettingInfo,
}
