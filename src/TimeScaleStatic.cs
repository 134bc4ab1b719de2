using UnityEngine;


/// <summary>
/// 暂停相关逻辑
/// </summary>
public class TimeScaleStatic : MonoSingleton<TimeScaleStatic>
{
    /// <summary>
    /// Public static flag. PauseGame and ResumeGame only flip it and never touch Time.timeScale.
    /// </summary>
    public static bool isGamePause;

    private float lastGameTimeScale = 1;
    private float lastAppTimeScale = 1;
    private float lastEnemyTimeScale = 1;

    private float gameTimeScale = 1;
    private float appTimeScale = 1;
    private float enemyTimeScale = 1;

    private float appTime = 0;
    private float gameTime = 0;
    private float enemyTime = 0;

    private float appDeltaTime = 0;
    private float gameDeltaTime = 0;
    private float enemyDeltaTime = 0;
    
    
    private void Update()
    {
        // Each chained assignment stores this frame's delta and adds it to the total. App time
        // uses unscaled delta, so it keeps running while Time.timeScale is 0.
        appTime += appDeltaTime = Time.unscaledDeltaTime;
        // Game time follows Unity's Time.timeScale through Time.deltaTime, and the game time
        // scale; it stands still while the game is paused.
        gameTime += gameDeltaTime = Time.deltaTime * (isGamePause ? 0f : gameTimeScale);
        // Enemy time is scaled by both Time.timeScale and enemyTimeScale. For example, a 0.02 s
        // frame at enemy scale 0.5 adds 0.01 s.
        enemyTime += enemyDeltaTime = Time.deltaTime * enemyTimeScale;
    }

    /// <summary>
    /// 获取“无视暂停”的自上游戏开始以来的经过时间 
    /// </summary>
    /// <returns></returns>
    public float GetAppTime()
    {
        return appTime;
    }

    /// <summary>
    /// 获取“受暂停影响”的自游戏开始以来的经过时间
    /// </summary>
    /// <returns></returns>
    public float GetGameTime()
    {
        return gameTime;
    }
    
    public float GetEnemyTime()
    {
        return enemyTime;
    }
    
    
    /// <summary>
    /// 获取“无视暂停”的Delta Tiem 
    /// </summary>
    /// <returns></returns>
    public float GetAppTimeDeltaTime()
    {
        return appDeltaTime;
    }

    /// <summary>
    /// 获取“受暂停影响”的Delta Tiem
    /// </summary>
    /// <returns></returns>
    public float GetGameTimeDeltaTime()
    {
        return gameDeltaTime;
    }
    
    public float GetEnemyTimeDeltaTime()
    {
        return enemyDeltaTime;
    }
    
    /// <summary>
    /// 获取“受暂停影响”的TimeScale
    /// </summary>
    /// <returns></returns>
    public float GetGameTimeScale()
    {
        return gameTimeScale;
    }
    
    /// <summary>
    /// 获取“无视暂停”的TimeScale
    /// </summary>
    /// <returns></returns>
    public float GetAppTimeScale()
    {
        return appTimeScale;
    }

    /// <summary>
    /// 获取“敌人”的TimeScale
    /// </summary>
    /// <returns></returns>
    public float GetEnemyTimeScale()
    {
        return enemyTimeScale;
    }

    /// <summary>
    /// 设置游戏“受暂停影响”的TimeScale
    /// </summary>
    /// <returns></returns>
    public void SetGameTimeScale(float v)
    {
        // Negative values are clamped to 0. While paused, the stored scale is always 0, so the
        // scale has to be set again after ResumeGame.
        if (v < 0f)
            v = 0f;
        gameTimeScale = isGamePause ? 0f : v;
    }

    /// <summary>
    /// 设置游戏“无视暂停”的TimeScale
    /// </summary>
    /// <returns></returns>
    public void SetAppTimeScale(float v)
    {
        appTimeScale = v;
    }
    
    /// <summary>
    /// 设置游戏“敌人”的TimeScale
    /// </summary>
    /// <returns></returns>
    public void SetEnemyTimeScale(float v)
    {
        // Not clamped: a negative value makes enemy time and delta run backward.
        enemyTimeScale = v;
    }
    
    
    /// <summary>
    /// 获取游戏是否为暂停状态
    /// </summary>
    /// <returns></returns>
    public static bool IsGamePause()
    {
        return isGamePause;
    }

    /// <summary>
    /// 游戏进入暂停状态
    /// </summary>
    /// <returns></returns>
    public static void PauseGame()
    {
        if (isGamePause)
            return;
        TimeScaleStatic.isGamePause = true;
    }

     /// <summary>
    /// 游戏继续
    /// </summary>
    /// <returns></returns>
    public static void ResumeGame()
    {
        TimeScaleStatic.isGamePause = false;
    }
    
    static TimeScaleStatic()
    {
        
    }
}
