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

    /// <summary>
    /// The chapter being played comes into the scene: its parts, their events, machines and
    /// forklifts. Before any chapter is unlocked there is nothing to show.
    /// </summary>
    public void InitChapter()
    {
        ChapterInfo info = DataStatic.player.CurrentChapter();
        if (info == null)
        {
            return;
        }
        ChapterModel model = new ChapterModel(info);
        chapterCom.Init(model);
        chapterCom.InitEvts();
        chapterCom.InitMachines(model.machines);
        chapterCom.InitForklifts(model.step1Forklifts, model.step2Forklifts, model.step5Forklifts, model.step6Forklifts);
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
