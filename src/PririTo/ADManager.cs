using System;
using System.Collections.Generic;
using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Keeps ad unit ids and unit objects for three formats: banner, fullscreen interstitial and
    /// rewarded video.
    /// </summary>
    public class ADManager : IADManager, IMgr
    {
        /// <summary>
        /// The rewarded interstitial of the double profit offer, kept loaded from the start.
        /// </summary>
        public const string REWARDED_INTERSTITIAL = "rewarded_interstitial";
        public const string NO_AD_PRODUCT = "noad";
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
        /// <summary>
        /// Whether the interstitial popup is not up: InterstitialADPanel clears it while it shows.
        /// </summary>
        public bool interstitialADPanelShow = true;
        public EnumEventVar.InterstitialADPanelType interstitialADPaneType;
        private bool rewardedInterstitial1Shown;
        /// <summary>
        /// Whether an ad button was tapped; the settings screen clears it when it closes.
        /// </summary>
        public bool didTapAdsBtn;

        public void Init()
        {
            banners = new List<string>();
            interstitials = new List<string>();
            rewardVideos = new List<string> { REWARDED_INTERSTITIAL };
            bannerUnits = new List<BannerADUnit>();
            interstitialUnits = new List<InterstitialADUnit>();
            rewardVideoUnits = new List<RewardVideoADUnit>();
            adHandler = new BaseADHandler();
            adHandler.Init(OnInited);
        }

        public void SetRVandINT(string rv, string i)
        {

        }

        protected void OnInited()
        {
            isSDKInited = true;
            PreLoadADs();
        }

        public bool CanSkip()
        {
            return true;
        }

        public void PreLoadADs()
        {
            rewardVideos.ForEach(PreloadRewardVideo);
            interstitials.ForEach(PreloadInterstitial);
        }

        public void PreloadRewardVideo(string unitId)
        {
            var unit = GetVideoUnit(unitId);
            if (unit == null)
            {
                unit = new RewardVideoADUnit(unitId);
                rewardVideoUnits.Add(unit);
                if (!rewardVideos.Contains(unitId)) rewardVideos.Add(unitId);
            }
            unit.Load();
        }

        public void PreloadInterstitial(string unitId)
        {
            var unit = GetInterstitialUnit(unitId);
            if (unit == null)
            {
                unit = new InterstitialADUnit(unitId);
                interstitialUnits.Add(unit);
                if (!interstitials.Contains(unitId)) interstitials.Add(unitId);
            }
            unit.Load();
        }
        public bool IsInited()
        {
            return isSDKInited;
        }

        private BannerADUnit GetBannerUnit(string unitId)
        {
            return bannerUnits.Find(u => u.unitId == unitId);
        }

        private RewardVideoADUnit GetVideoUnit(string unitId)
        {
            return rewardVideoUnits.Find(u => u.unitId == unitId);
        }

        private InterstitialADUnit GetInterstitialUnit(string unitId)
        {
            return interstitialUnits.Find(u => u.unitId == unitId);
        }

        public bool IsRewardADReady(string unitId)
        {
            bool ready = false;
            var unit = GetVideoUnit(unitId);
            if (unit != null) ready = unit.isReady;
            return ready;
        }

        public bool IsInterstitialADReady(string unitId)
        {
            bool ready = false;
            var unit = GetInterstitialUnit(unitId);
            if (unit != null) ready = unit.isReady;
            return ready;
        }
        public void ShowBannerAD(string unitId, eBannerADPosition pos)
        {
            var unit = GetBannerUnit(unitId);
            if (unit == null)
            {
                unit = new BannerADUnit(unitId);
                bannerUnits.Add(unit);
                banners.Add(unitId);
            }
            unit.Show(pos);
        }
        public void CloseBannerAD(string unitId)
        {
            GetBannerUnit(unitId)?.Close();
        }

        /// <summary>
        /// With no ad ready there is no reward, and one loads for the next time.
        /// </summary>
        public void ShowRewardVideoAD(string unitId, Action<bool> onRewardCb, Action onCloseCb)
        {
            if (!IsRewardADReady(unitId))
            {
                PreloadRewardVideo(unitId);
                onRewardCb?.Invoke(false);
                return;
            }
            lastADTime = Time.time;
            GetVideoUnit(unitId).Show(onRewardCb, onCloseCb);
        }

        /// <summary>
        /// With no ad ready the caller goes on as after the close, and one loads for the next time.
        /// </summary>
        public void ShowInterstitialAD(string unitId, Action onCloseCb)
        {
            if (!IsInterstitialADReady(unitId))
            {
                PreloadInterstitial(unitId);
                onCloseCb?.Invoke();
                return;
            }
            lastADTime = Time.time;
            GetInterstitialUnit(unitId).Show(onCloseCb);
        }

        /// <summary>
        /// The one-time rewarded interstitial shows once, whenever its ad is ready.
        /// </summary>
        public bool HasRewardedInterstitial1TimeToShow()
        {
            return !rewardedInterstitial1Shown && IsRewardADReady(REWARDED_INTERSTITIAL);
        }

        public void ShowRewardedInterstitial1NoWait()
        {
            rewardedInterstitial1Shown = true;
            ShowRewardedInterstitial();
        }

        /// <summary>
        /// The regular one waits out the interstitial cool-down (DataStatic.InsterCD seconds) since
        /// the last ad shown.
        /// </summary>
        public bool HasRewardedInterstitialTimeToShow()
        {
            return Time.time - lastADTime >= DataStatic.InsterCD && IsRewardADReady(REWARDED_INTERSTITIAL);
        }

        /// <summary>
        /// Whether the ad rewarded is the answer to the ad cool-down (Events.GetADCoolDownTime).
        /// </summary>
        public void ShowRewardedInterstitial()
        {
            ShowRewardVideoAD(REWARDED_INTERSTITIAL, rewarded => AppEntry.Evt.FireEvent(Events.GetADCoolDownTime, rewarded), null);
        }

        /// <summary>
        /// Asks the store for no-ads from the screen view. Once paid, the shop save keeps it and
        /// onBought runs; unpaid, onFailed lets the asker go on as if declined.
        /// </summary>
        public void RequestNoADView(Transform view, Action onBought, bool restore, Action onFailed)
        {
            AppStore.Purchase(NO_AD_PRODUCT, paid =>
            {
                if (!paid)
                {
                    onFailed?.Invoke();
                    return;
                }
                DataStatic.shop.shopInfo.hasNoAds = true;
                DataStatic.shop.Save();
                onBought?.Invoke();
            });
        }

        /// <summary>
        /// Reports that the interstitial popup closed, and whether the ad type was the tracked one.
        /// No analytics SDK is part of the game: the report goes to the log.
        /// </summary>
        public void CancelInterstitialPanel(bool isTrackedType)
        {
            Debug.Log("统计：interstitial_panel_cancel " + isTrackedType);
        }

        public virtual void Dispose()
        {

        }
    }
}
