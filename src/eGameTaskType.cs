/// <summary>
/// Names the kinds of game task. None is the first value, 0, so a default eGameTaskType is None.
/// </summary>
public enum eGameTaskType
{
	None,
	ChainsawTask
}
