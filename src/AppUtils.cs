/*
 * Static helpers for the app. GetName reads Unity's product name, and String2Json turns JSON text
 * into a typed object through LitJson. The hash, id and device-identifier members return null, and
 * the event-report methods have empty bodies.
 */
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

public class AppUtils
{
    
    
    public static string GetName()
    {
        return UnityEngine.Application.productName;
    }
    
    
    /// <summary>Converts a byte array a string of hexadecimal values</summary>
    private static string GetHash(byte[] bytedata)
    {
        return null;
    }
    
    public static string GetAdId()
    {
        return null;

    }
    private static string getMd5Hash(string input)
    {
        return null;
    }
    public static string generateDeviceUniqueIdentifier(bool oldBehavior)
    {
        return null;
    }
    /// <summary>
    /// 事件上报
    /// </summary>
    /// <param name="token"></param>
    public static void AdjustEventReport(string token, double revenue, string currency = "USD")
    {
    }

    /// <summary>
    /// 上报firebaseEvent
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="revenue"></param>
    /// <param name="currency"></param>
    public static void FirebaseEventReport(string eventName, double revenue, string currency = "USD")
    {
    }

    public static T String2Json<T>(string str)
    {
        T json = default(T);
        // Null or empty text never reaches JsonMapper. The caller then gets default(T): null for a
        // reference type, or 0 when T is int.
        if (string.IsNullOrEmpty(str))
        {
            return json;
        }
        json = JsonMapper.ToObject<T>(str);
        return json;
    }
}
