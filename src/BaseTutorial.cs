using UnityEngine;

/// <summary>
/// Start, Exit and IsFinish are virtual and the tutorial steps here override them. type and panel
/// are public so the code building a step can set them.
/// </summary>
public class BaseTutorial
{
    public eTutorialType type;
    public TutorialPanel panel;
    public string name;
    /// <summary>
    /// Protected so subclasses can set it.
    /// </summary>
    protected bool isFinish;

    public virtual bool IsFinish() => default(bool);

    public virtual void Start()
    {
    }

    public virtual void Exit()
    {
    }

    /// <summary>
    /// The step is done: the panel exits it and starts the next.
    /// </summary>
    protected void Continue()
    {
        this.panel.OnFinish();
    }
}
