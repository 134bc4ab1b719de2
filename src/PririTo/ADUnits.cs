using System;

namespace PririTo
{
    /// <summary>
    /// The handler of the ad SDK and the loaded ad units of each format that ADManager keeps.
    /// </summary>
    public class BaseADHandler
    {
        public void Init(Action onInited)
        {
            AdSdk.Start(onInited);
        }
    }

    public class BannerADUnit
    {
        public string unitId;

        public BannerADUnit(string unitId)
        {
            this.unitId = unitId;
        }

        public void Show(eBannerADPosition pos)
        {
            AdSdk.ShowBanner(unitId, (int)pos);
        }

        public void Close()
        {
            AdSdk.HideBanner(unitId);
        }
    }

    /// <summary>
    /// An ad is ready once loaded; showing it uses it up, and the next one loads when it closes.
    /// </summary>
    public class InterstitialADUnit
    {
        public string unitId;
        public bool isReady;

        public InterstitialADUnit(string unitId)
        {
            this.unitId = unitId;
        }

        public void Load()
        {
            AdSdk.Load(unitId, loaded => isReady = loaded);
        }

        public void Show(Action onCloseCb)
        {
            isReady = false;
            AdSdk.ShowInterstitial(unitId, () =>
            {
                Load();
                onCloseCb?.Invoke();
            });
        }
    }

    public class RewardVideoADUnit
    {
        public string unitId;
        public bool isReady;

        public RewardVideoADUnit(string unitId)
        {
            this.unitId = unitId;
        }

        public void Load()
        {
            AdSdk.Load(unitId, loaded => isReady = loaded);
        }

        public void Show(Action<bool> onRewardCb, Action onCloseCb)
        {
            isReady = false;
            AdSdk.ShowRewardedVideo(unitId, onRewardCb, () =>
            {
                Load();
                onCloseCb?.Invoke();
            });
        }
    }
}
