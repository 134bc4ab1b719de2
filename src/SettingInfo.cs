/*
 * Persisted game settings. InitDefault switches on vibration, sound, music, shadows and usage
 * tracking, and sets voiceAdjust to full at 1f.
 */
using UnityEngine;

public class SettingInfo : BaseSaveInfo
{
    public bool vibrate;
    public bool sound;

    public bool bgm;

    public bool shadow;

    // 玩家使用情况数据上报监控
    public bool trackingUsage;

    public float voiceAdjust;

    public override void InitDefault()
    {
        vibrate = true;
        sound = true;
        bgm = true;
        shadow = true;
        trackingUsage = true;
        voiceAdjust = 1f;
    }
}
