// Stand-ins for the analytics and tracking SDKs some screens report to (statistics uploads,
// GameAnalytics, the SA and BCloud trackers, event and voucher reporting), not the SDKs: nothing
// is sent anywhere; each report is written to the log.
using System.Collections.Generic;

static class AnalyticsLog
{
    internal static void Write(string what, params object[] values) =>
        UnityEngine.Debug.Log("统计：" + what + " " + string.Join(" ", values));
}

/// <summary>A spend report.</summary>
public class df_1
{
    public string spend;
    public int consume_spend;
    public string current_time;
    public string level;
}

public static class StatisticSpendNum
{
    public static string itemCount(string count) => count;
}

public static class StatisticMethodCustom
{
    public static string getCurrentTime(string unit) => System.DateTime.Now.ToString(unit == "minute" ? "yyyy-MM-dd HH:mm" : "yyyy-MM-dd HH:mm:ss");
}

public class StatisticsManager
{
    public void AcceConsumeSpend(df_1 data) => AnalyticsLog.Write("AcceConsumeSpend", data.spend, data.consume_spend, data.level);
}

public class StatisticManager
{
    public static readonly StatisticManager Inst = new StatisticManager();
    public void UploadSpend(string id, object bean = null) => AnalyticsLog.Write("UploadSpend", id);
}

public static class GameAnalyticsCom
{
    public static void track_diamond_consume(string id, int gems, string what) => AnalyticsLog.Write("diamond_consume", id, gems, what);
}

public class CEvent
{
    public static readonly CEvent Inst = new CEvent();
    public void P(string name, params object[] values) => AnalyticsLog.Write(name, values);
}

namespace SDK
{
    public static class SA_Manager
    {
        public static void track_sda(string name, Dictionary<string, string> values) => AnalyticsLog.Write(name, values.Count);
    }
}

public static class DataCollection
{
    public static void OnADEvent(string name, string value = "") => AnalyticsLog.Write(name, value);
    public static void OnAchievementEvent(int id) => AnalyticsLog.Write("achievement", id);
}

public static class US_ByteEvent
{
    public static void i_Boost() => AnalyticsLog.Write("i_Boost");
}

public static class BCloudEvent
{
    public static void boost_open() => AnalyticsLog.Write("boost_open");
}

public static class BCloudManager
{
    public static void PostTaskActiveStatusUpdate(string task, float progress, int status, string packageId) => AnalyticsLog.Write("task", task, progress, status, packageId);
}

public enum EventId { CERTIFICATE_CLAIM_SUCCESS }

public static class Define
{
    public enum EventCertificateAction { CERTIFICATE_CLAIM_SUCCESS }
}

public static class Collectdata
{
    public static void TD_EventTrackWithEventIdName(EventId id, string name) => AnalyticsLog.Write(id.ToString(), name);
}

/// <summary>A voucher of an event; no voucher service is reachable, so the player holds none.</summary>
public class VoucherData
{
    public string voucher_id = "";
}

public static class PlayerEvent
{
    public static void SendBoostSuccess() => AnalyticsLog.Write("boost_success");
    public static VoucherData GetAEVoucherData() => null;
    public static VoucherData GetEDTVoucherData() => new VoucherData();
    public static void CheckPrintEDTVoucherStatus(Define.EventCertificateAction action, string id) => AnalyticsLog.Write(action.ToString(), id);
}

public static class EventIdConst
{
    public const string SuccessPerform = "workshop_boost_success_perform";
    public const string SuccessBoosting = "workshop_boost_success_";
}

public static class CollectdataForALGA
{
    public static int BoostUnclockNum;
    public static string GetBoostScenes() => "Workshop";
}

public static class AnalyticsHelperCs
{
    public static void WorkshopUpgrade(int level) => AnalyticsLog.Write("WorkshopUpgrade", level);
}
