using System;
using System.Collections.Generic;

namespace PririTo
{
    /// <summary>
    /// Keeps ad unit ids and unit objects for three formats: banner, fullscreen interstitial and
    /// rewarded video.
    /// </summary>
    public class ADManager : IADManager, IMgr
    {
        public BaseADHandler adHandler;
        /// <summary>
        /// Each id list below has a matching unit-object list of the same format.
        /// </summary>
        private List<string> banners;
        private List<string> interstitials;
        private List<string> rewardVideos;
        private List<BannerADUnit> bannerUnits;
        private List<InterstitialADUnit> interstitialUnits;
        private List<RewardVideoADUnit> rewardVideoUnits;
        private bool isSDKInited;
        public float lastADTime;

        public void Init()
        {

        }

        public void SetRVandINT(string rv, string i)
        {

        }

        protected void OnInited()
        {

        }

        public bool CanSkip()
        {
            return true;
        }

        public void PreLoadADs()
        {

        }

        public void PreloadRewardVideo(string unitId)
        {

        }

        public void PreloadInterstitial(string unitId)
        {

        }
        public bool IsInited()
        {
            return isSDKInited;
        }

        private BannerADUnit GetBannerUnit(string unitId)
        {
            return null;
        }

        private RewardVideoADUnit GetVideoUnit(string unitId)
        {
            return null;
        }

        private InterstitialADUnit GetInterstitialUnit(string unitId)
        {
            return null;
        }

        public bool IsRewardADReady(string unitId)
        {
            bool ready = false;
            return ready;
        }

        public bool IsInterstitialADReady(string unitId)
        {
            bool ready = false;
            return ready;
        }
        public void ShowBannerAD(string unitId, eBannerADPosition pos)
        {
            
        }
        public void CloseBannerAD(string unitId)
        {

        }

        public void ShowRewardVideoAD(string unitId, Action<bool> onRewardCb, Action onCloseCb)
        {

        }

        public void ShowInterstitialAD(string unitId, Action onCloseCb)
        {

        }

        public virtual void Dispose()
        {

        }
    }
}
