/*
 * Ad manager contract covering readiness checks, banner show and close, and reward and
 * interstitial play and preload, each keyed by an ad unit id.
 */
using UnityEngine;

namespace PririTo
{
    public interface IADManager : IMgr
    {
        // query ads status
        bool IsRewardADReady(string unitId);
        bool IsInterstitialADReady(string unitId);
        // control banner ad
        void ShowBannerAD(string unitId, eBannerADPosition pos);
        void CloseBannerAD(string unitId);
        // control reward ad
        void ShowRewardVideoAD(string unitId, System.Action<bool> onReciveCb, System.Action onCloseCb);
        void ShowInterstitialAD(string unitId, System.Action onCloseCb);
        void PreloadRewardVideo(string unitId);
        void PreloadInterstitial(string unitId);
    }
}
