/*
 * Holds the activity list as a single shared instance reached through Inst. Init fills a fixed
 * list of two activities and marks the manager initialised, and GetActivityTime counts down to the
 * next local midnight.
 */
using System.Collections.Generic;

public class ActivityManager
{
    private static readonly ActivityManager _manager = new ActivityManager();

    public static ActivityManager Inst => _manager;

    //活动列表
    private List<ActivityType> _activities;

    //当前显示的activity下标
    private int _showIndex;
    
    //是否初始化过
    private bool _init;
    
    public void InspectActivity()   
    {
    }

    /// <summary>
    /// Today's activities, and the seconds they still run (to midnight).
    /// </summary>
    public void Init()
    {
        _activities = new List<ActivityType> { ActivityType.SevenDayLogin, ActivityType.GiftBag };
        _init = true;
    }

    public int GetActivityTime()
    {
        // The cast truncates fractional seconds, so at 23:00:00.5 this returns 3599.
        return (int)(System.DateTime.Today.AddDays(1) - System.DateTime.Now).TotalSeconds;
    }

    public void AddActEvent()
    {
    }

    public void UpdateActivity()
    {
    }

    public void NextActivityUI()
    {
    }
    
    private void ShowActivityUI(int index)
    {
    }

    public void OpenActivityUI(ActivityType type)
    {
    }
}
