/// <summary>
/// Ad platforms numbered 0 to 3, followed by Any as the last value, 4.
/// </summary>
public enum eADPlatformType {
    GP,
    Unity,
    Facebook,
    Applovin,
    Any
}
