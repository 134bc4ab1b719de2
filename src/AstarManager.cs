using Pathfinding;

/// <summary>
/// The scene's path finder: its Seeker answers path requests.
/// </summary>
public class AstarManager : MonoSingleton<AstarManager>
{
	public Seeker Seeker
	{
		get
		{
			Seeker seeker = GetComponent<Seeker>();
			return seeker != null ? seeker : gameObject.AddComponent<Seeker>();
		}
	}
}
