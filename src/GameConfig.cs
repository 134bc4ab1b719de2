/// <summary>
/// Fixed values of the chapter scene.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// How fast forklifts drive, in units a second.
	/// </summary>
	public const float CAR_SPEED = 5f;
}
