/*
 * Static entry points for player-history questions such as ad watches, install and offline time,
 * sign-in and rating prompts. The rating flag goes through DataStatic.playerRecord. The setter
 * writes playerRecordInfo.hasRateUs and then saves, and the getter reads the same field.
 */
using System;
using UnityEngine;

public class PlayerStatic  {
    public static void RecordWatchRewardAD() {
    }

    public static DateTime GetLastWatchADTime()
    {
        return DateTime.Now;
    }

    public static int GetTodayWatchRewardADTime()
    {
        return 0;
    }
    public static int GetInstallDays()
    {
        return 0;
    }

    public static DateTime GetInstallGameDate()
    {
        return DateTime.Now;
    }

    public static void RecordLastLeaveGame()
    {
    }

    public static int GetOfflineMins()
    {
        return 0;
    }
    public static bool Signup()
    {
        return false;
    }

    public static int GetSignupDays()
    {
        return 0;
    }
    
    public static bool CanSignup()
    {
        return false;
    }

    public static TimeSpan GetLastLeaveGameTime()
    {
        return new TimeSpan(0);
    }
    /// <summary>
    /// Whether the player has rated the game, kept in the player's record.
    /// </summary>
    public static void SetHasRateUs(bool flag)
    {
        DataStatic.playerRecord.playerRecordInfo.hasRateUs = flag;
        // Saving right after the assignment persists the flag at once; otherwise the change would
        // live only in memory until another Save call.
        DataStatic.playerRecord.Save();
    }

    public static bool HasRateUs()
    {
        // Reads the in-memory record, so a value set by SetHasRateUs is seen here at once.
        return DataStatic.playerRecord.playerRecordInfo.hasRateUs;
    }

    public static DateTime GetNextRateUsTime()
    {
        return DateTime.Now;
    }

    public static void AddRateTimeAfterHour(float h)
    {

    }
}
