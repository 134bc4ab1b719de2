/*
 * Declares the remote config keys and a local default for each one. Init hands these defaults to a
 * FirebaseRemoteConfigHandler, which sets them, fetches and activates, and reports back through
 * OnFetched. The numeric getters return the local defaults until isFetch is true, then read
 * Firebase. The string and bool getters always read Firebase, which falls back to the defaults it
 * was given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class RemoteConfigManager : IRemoteConfigManager, IMgr
{
    private FirebaseRemoteConfigHandler rcHandler;
    public Dictionary<string, object> defaults;
    public bool isFetch ;
    public bool isActive;
    CultureInfo usCulture;

    public const string AND_INT = "AND_INT";
    public const string AND_RV = "AND_RV";
    public const string FREE_BOX = "FREE_BOX";
    public const string FREE_GEM = "FREE_GEM";
    public const string FREE_BOX_CD = "FREE_BOX_CD";
    public const string FREE_GEM_CD = "FREE_GEM_CD";
    public const string REDPOINT_SHOP = "REDPOINT_SHOP";
    public const string AD_BUTTON_LIGHT = "AD_BUTTON_LIGHT";
    public const string MAIL_URL = "MAIL_URL";
    public const string INSTER_CD = "INSTER_CD";
    public const string AB_TEST = "AB_TEST";
    public const string AB_TEST_IAP = "AB_TEST_IAP";
    public const string NOAD_POP_TIME= "NOAD_POP_TIME"; 
    public const string ADJUST_REVENUE_PER = "ADJUST_REVENUE_PER";
    public const string FIREBASE_REVENUE_PER = "FIREBASE_REVENUE_PER";
    public const string ADMOB_REPORT = "ADMOB_REPORT";
    public const string UNLOCK_SUPERMARKET_TIME = "UNLOCK_SUPERMARKET_TIME";
    public const string HELICOPTER_OPEN = "HELICOPTER_OPEN";
    public const string UNLOCK_WORKSHOP_TIME = "UNLOCK_WORKSHOP_TIME";
    public const string APPADJUSTEVENTS = "app_AdjustEvents";
    public const string TAICHIV5 = "taichi_v5";
    public const string SLOTADTIMES = "SLOTADTIMES";
    public const string app_MixRevenueThreshold = "app_MixRevenueThreshold";
    public const string com_VersionId = "com_VersionId";


    public void Init()
    {
        // Every key constant above has an entry here, so the pre-fetch fallback lookups find each
        // of them. The boxed types differ: most values are int, NOAD_POP_TIME is float,
        // app_MixRevenueThreshold is double and MAIL_URL is string.
        defaults = new Dictionary<string, object>(27)
        {
            { AND_INT, 10 },
            { AND_RV, 5 },
            { FREE_BOX, 30 },
            { FREE_GEM, 30 },
            { FREE_BOX_CD, 600 },
            { INSTER_CD, 600 },
            { FREE_GEM_CD, 600 },
            { REDPOINT_SHOP, 3 },
            { AD_BUTTON_LIGHT, 5 },
            { ADJUST_REVENUE_PER, 1 },
            { FIREBASE_REVENUE_PER, 1 },
            { UNLOCK_SUPERMARKET_TIME, 35100 },
            { UNLOCK_WORKSHOP_TIME, 29700 },


            { MAIL_URL, "https://links.example/mail" },
            { AB_TEST, 2},
            { AB_TEST_IAP, 0},
            { NOAD_POP_TIME, 3.5f },
             {ADMOB_REPORT,1 },
            {HELICOPTER_OPEN,0 },
                        {com_VersionId,0}, //配置线上版本号
             {APPADJUSTEVENTS,1}, //配置打开开关
             {TAICHIV5,1},
             {SLOTADTIMES,5},
             {app_MixRevenueThreshold,10.0},
        };

        rcHandler = new FirebaseRemoteConfigHandler();
        rcHandler.Init(defaults, OnFetched);
        usCulture = new CultureInfo("en-US");
    }
    void OnFetched(bool isFetched, bool actived)
    {
        // isFetch is true only when activation ran to completion. After a failed activation, the
        // numeric getters stay on the local defaults.
        isFetch = isFetched;
        isActive = actived;
    }

    public string GetStringValue(string key)
    {
            return rcHandler.GetStringValue(key);
        
     }
    public long GetLongValue(string key)
    {
        if (!isFetch)
        {
            if (true)
            {           
                // Unboxing needs the exact type, so before the fetch only keys with int defaults
                // work here. For example, NOAD_POP_TIME (boxed float) would throw
                // InvalidCastException.
                return (int)defaults[key];
            }

        }
        return rcHandler.GetLongValue(key);
    }
   
    public double GetDoubleValue(string key)
    {
        if (!isFetch )
        {
            if (true)
            {
                return Convert.ToDouble(defaults[key]);
            }
        }
        string stringValue = rcHandler.GetStringValue(key);
        // Boolean text becomes 1 or 0 before parsing, so "true" reads as 1.0 and "false" as 0.
        if (stringValue.Contains("true") || stringValue.Contains("false"))
        {
            stringValue = stringValue.Replace("true", "1");
            stringValue = stringValue.Replace("false", "0");

            // This branch parses with the current culture, after true/false has been turned into
            // 1/0.
            return Convert.ToDouble(stringValue);
        }
        else
        {
            // The en-US culture makes "3.5" parse with a dot decimal separator, whatever the
            // device locale.
            return Convert.ToDouble(stringValue, usCulture);
        }
    }
    public double GetFloatValue(string key)
    {
        if (!isFetch)
        {
            if (true)
            {
                // Converted to float, then widened to double on return; 3.5f comes back as exactly
                // 3.5.
                return Convert.ToSingle(defaults[key]);
            }

        }
        string stringValue = rcHandler.GetStringValue(key);
        if (stringValue.Contains("true") || stringValue.Contains("false"))
        {
            stringValue = stringValue.Replace("true", "1");
            stringValue = stringValue.Replace("false", "0");

            return Convert.ToDouble(stringValue);
        }
        else
        {
            return Convert.ToDouble(stringValue, usCulture);
        }
    }
    public bool GetBoolValue(string key)
    {
        return rcHandler.GetBoolValue(key);
    }
    public bool IsFetched()
    {
        // Unlike isFetch, this turns true once activation has finished, even if it failed.
        return rcHandler.fetched;
    }

    #region IMgr

    public virtual bool IsInited()
    {
        return true;
    }

    public virtual bool CanSkip()
    {
        return true;
    }

    public void Dispose()
    {
    }
    #endregion
}
