// Stand-in for the ad network SDK behind the game's ad units (banners, interstitials and rewarded
// videos), not the SDK: no ad network is reachable and no ad is fetched, drawn or paid for. It
// starts when asked, has an ad of a unit loaded once asked to load one, and shows an ad by writing
// it to the log, then reports at once: a rewarded video its reward and then its close, an
// interstitial its close.
using System;

public static class AdSdk
{
    public static bool started;

    public static void Start(Action onStarted)
    {
        started = true;
        Log("started");
        onStarted?.Invoke();
    }

    public static void Load(string unitId, Action<bool> onLoaded)
    {
        Log("loaded " + unitId);
        onLoaded(started);
    }

    public static void ShowRewardedVideo(string unitId, Action<bool> onReward, Action onClose)
    {
        Log("rewarded video " + unitId);
        onReward?.Invoke(true);
        onClose?.Invoke();
    }

    public static void ShowInterstitial(string unitId, Action onClose)
    {
        Log("interstitial " + unitId);
        onClose?.Invoke();
    }

    public static void ShowBanner(string unitId, int position) => Log("banner " + unitId + " " + position);

    public static void HideBanner(string unitId) => Log("banner closed " + unitId);

    static void Log(string what) => UnityEngine.Debug.Log("广告：" + what);
}
