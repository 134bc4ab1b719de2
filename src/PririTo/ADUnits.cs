namespace PririTo
{
    /// <summary>
    /// The handler of the ad SDK and the loaded ad units of each format that ADManager keeps.
    /// </summary>
    public class BaseADHandler
    {
    }

    public class BannerADUnit
    {
    }

    public class InterstitialADUnit
    {
    }

    public class RewardVideoADUnit
    {
    }
}
