/*
 * Persistent history of a player: install and leave dates, sign-in and rating-prompt state,
 * ad-watch counts, purchase and production tallies, tutorial progress and language. InitDefault
 * sets nothing, so a fresh record relies on field initializers. That means zero counters, an empty
 * GuidePass list, English as the language, and null strings.
 */
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class PlayerRecordInfo : BaseSaveInfo
{
    public string installGameDate;
    public string lastLeaveGameDate;

    public string lastSignupDate;
    public string nextRateUsDate;
    /// <summary>
    /// Read and written through PlayerStatic.HasRateUs and SetHasRateUs.
    /// </summary>
    public bool hasRateUs;
    public int signupDays;

    public string lastWatchADTime;
    public int rewardVideoWatchedNum;
    
    public int watchVideoNumToday;

    public bool hasRateUsOrRefuseThrice;
    public int RateUsShowTime = 0;

    public string lastRatingPopupDateStr;

    public string iapTimes; // recharge times

    public int producedPotatoNum = 0;
    public int selledPotatoNum = 0;
    
    public int orderFinishedNum = 0;

    /// <summary>
    /// Initialized inline so a new record can be added to without a null check.
    /// </summary>
    public List<int> GuidePass = new List<int>();

    public int GameTime = 0;

    public double AggregatedAdValue = 0;
    public bool FirstRecharge = false;

    public bool IsScore = false;
    public bool IsAdvice = false;
    public bool DebugOpen = false;
    public string Duid;
    public SystemLanguage Language = SystemLanguage.English;
    public string RevenueReports;
 
    public override void InitDefault()
    {
    }
}
