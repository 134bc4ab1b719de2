/*
 * Keeps game settings in a static SettingInfo. Init loads it from PlayerPrefs JSON and applies it
 * to audio and vibration. Each SaveSettinginfo setter changes one field, stores the whole object
 * through Mgr.saveMgr and re-applies it. Getters read only the cached object, so Init must run
 * first.
 */
using Newtonsoft.Json;
using PririTo;
using UnityEngine;

public class SaveStatic
{
    private static PlayerInfo playerinfo;
    /// <summary>
    /// Null until LoadSettingInfo runs, and every settings getter and setter dereferences it.
    /// </summary>
    private static SettingInfo settinginfo;

    public static void LoadPlayerInfo()
    {
    }

    public static void SavePlayerInfo()
    {
    }

    /// <summary>
    /// A first start has no settings saved: every toggle starts on.
    /// </summary>
    public static void LoadSettingInfo()
    {
        // A new instance replaces any cached one on each load before Fill receives the stored
        // copy.
        settinginfo = new SettingInfo();
        // An absent key yields an empty string, which the next line treats as nothing stored.
        string json = PlayerPrefs.GetString(eKeys.SettingInfo.ToString());
        // Null or empty JSON passes null to Fill and skips the deserializer.
        settinginfo.Fill(string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<SettingInfo>(json));
        ApplySettingInfo();
    }

    public static void SaveSettingInfo()
    {
        // Saves every field, not only the changed one, then re-applies so audio and vibration
        // follow at once.
        Mgr.saveMgr.Save(eKeys.SettingInfo, settinginfo);
        ApplySettingInfo();
    }

    /// <summary>
    /// The settings reach the sound, the music and the vibration.
    /// </summary>
    private static void ApplySettingInfo()
    {
        // Only sound, bgm and vibrate are pushed out; shadow is read only through
        // GetSettinginfoShadow.
        Mgr.audioMgr.EnableSound(settinginfo.sound);
        Mgr.audioMgr.EnableBgm(settinginfo.bgm);
        VibrationUtils.vibrate = settinginfo.vibrate;
    }

    public static void Init()
    {
        LoadSettingInfo();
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
        return settinginfo.vibrate;
    }

    public static void SaveSettinginfoVibrate(bool vibrate)
    {
        settinginfo.vibrate = vibrate;
        SaveSettingInfo();
    }

    public static bool GetSettinginfoSound()
    {
        return settinginfo.sound;
    }

    public static void SaveSettinginfoSound(bool sound)
    {
        settinginfo.sound = sound;
        SaveSettingInfo();
    }

    public static bool GetSettinginfoBgm()
    {
        return settinginfo.bgm;
    }

    public static void SaveSettinginfoBgm(bool bgm)
    {
        settinginfo.bgm = bgm;
        SaveSettingInfo();
    }

    public static bool GetSettinginfoShadow()
    {
        return settinginfo.shadow;
    }

    public static void SaveSettinginfoShadow(bool shadow)
    {
        settinginfo.shadow = shadow;
        SaveSettingInfo();
    }

    public static float GetSettinginfoVoiceAdjust()
    {
        return 0f;
    }

    public static void SaveSettinginfoVoiceAdjust(float voiceAdjust)
    {
    }
}
