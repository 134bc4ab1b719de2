using UnityEngine;

public class S1 : MonoBehaviour
{
    public static S1 inst;

    public ChapterCom chapterCom;

    private float time, _fixedTime;
    private int lastGameTime;

    private void Awake()
    {
        InitChapter();
        InitDebug();
    }

    public void InitChapter()
    {
    }

    void InitUIs()
    {
    }

    void InitDebug()
    {
    }

    private void FixedUpdate()
    {
    }

    void Update()
    {
        var time1 = Time.time;

        // Moves the marker forward at most once per second.
        if (time1 - time > 1) //缩短读条，PS：不要更新界面
        {
            time = time1;
        }
    }

    void OnApplicationPause(bool Pause)
    {
        // Mirrors the pause state into a shared flag.
        ActionUtils.IsHide = Pause;
    }
}
