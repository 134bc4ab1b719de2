/// <summary>
/// Takes a red point type through SetRed; what that shows is up to the implementer.
/// </summary>
public interface IRedPointNodeReciever
{
	void SetRed(eRedPointType type);
}
