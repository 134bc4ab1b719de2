/// <summary>
/// Where a banner ad is placed: Top is 0 and Bottom is 1.
/// </summary>
public enum eBannerADPosition {
    Top,
    Bottom
}
