using PririTo;
using UnityEngine;

/// <summary>
/// Every caller shares these two static fields, so there is one player record and one settings
/// record for the whole process.
/// </summary>
public class SaveStatic
{
    private static PlayerInfo playerinfo;
    private static SettingInfo settinginfo;

    public static void LoadPlayerInfo()
    {
    }

    public static void SavePlayerInfo()
    {
    }

    public static void LoadSettingInfo()
    {
    }

    public static void SaveSettingInfo()
    {
    }

    public static void Init()
    {
    }

    public static string GetPlayerinfoCreateDataStr()
    {
        return null;
    }

    public static void SavePlayerinfoCreateDataStr(string createDataStr)
    {
    }

    public static int GetPlayerinfoGem()
    {
        return 0;
    }

    public static void SavePlayerinfoGem(int gem)
    {
    }

    public static bool GetSettinginfoVibrate()
    {
        return false;
    }

    public static void SaveSettinginfoVibrate(bool vibrate)
    {
    }

    public static bool GetSettinginfoSound()
    {
        return false;
    }

    public static void SaveSettinginfoSound(bool sound)
    {
    }

    public static bool GetSettinginfoBgm()
    {
        return false;
    }

    public static void SaveSettinginfoBgm(bool bgm)
    {
    }

    public static bool GetSettinginfoShadow()
    {
        return false;
    }

    public static void SaveSettinginfoShadow(bool shadow)
    {
    }

    public static float GetSettinginfoVoiceAdjust()
    {
        return 0f;
    }

    public static void SaveSettinginfoVoiceAdjust(float voiceAdjust)
    {
    }
}
