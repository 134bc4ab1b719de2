using UnityEngine;

/// <summary>
/// Start, Exit and IsFinish are virtual and the tutorial steps here override them. type and panel
/// are public so the code building a step can set them.
/// </summary>
public class BaseTutorial
{
    public eTutorialType type;
    public TutorialPanel panel;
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
}
