/*
 * Persisted shop state: no-ads and offline-manager purchases, daily ad-reward counters with their
 * last-watch times, coupons and an offline bonus factor. InitDefault only clears hasNoAds, so
 * OfflineBonus starts at 1f from its initializer.
 */
using UnityEngine;

public class ShopInfo : BaseSaveInfo
{
    public bool hasNoAds;

    public bool hasOfflineManager = false;

    // 当日看过广告领取免费宝箱次数  
    public int watchADFreeChestToday;
    // 上次看广告领取免费宝箱时间 
    public string lastWatchADFreeChestTime;
    
    // 当日看过广告领取免费钻石次数  
    public int watchADFreeGemToday;
    // 上次看广告领取免费钻石时间 
    public string lastWatchADFreeGemTime;

    public string BuyProduct;

    public int Coupons = 0;

    public float OfflineBonus = 1f;

    public override void InitDefault()
    {
        hasNoAds = false;
    }
}
