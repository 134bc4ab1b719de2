/// <summary>
/// Holds shared strings and string arrays as public static readonly fields, so any code in the
/// program can read them by name.
/// </summary>
public static class ConstStr
{
    static ConstStr()
    {
    }

    /// <summary>
    /// The readonly modifier fixes only which array each field refers to: callers can still
    /// overwrite its elements, and every other reader then sees the change.
    /// </summary>
    public static readonly string[] ShopNodeNameKey;

    public static readonly string[] ForkliftNameKey;

    public static readonly string[] RewardBoxTipTitle;

    public static readonly string[] RewardBoxDesc;

    public static readonly string DefaultChapterName;

    public static readonly string DefaultChapterDesc;

    public static readonly string MailUrl;

    public static readonly string[] InterstitialADDescs;

    public static readonly string[] InterstitialADRewards;

    public static readonly string[] LanguageStr;

    public static readonly string SkillDesc;

    public static readonly string ItemName;

    public static readonly string ItemDesc;

    public static readonly string[] WSTitle;

    public static readonly string WSItemRedPath;

    public static readonly string PotatoField;
}
