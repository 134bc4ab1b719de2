/// <summary>
/// Save data with one flag for the new-player tutorial; InitDefault does nothing here.
/// </summary>
public class TutorialInfo : BaseSaveInfo
{
    public bool hasFinishNewTutorial;
    public override void InitDefault()
    {
    }
}
