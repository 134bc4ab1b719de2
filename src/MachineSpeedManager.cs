/// <summary>
/// The work speed of one machine from its saved speed level: the loop's duration in
/// milliseconds and the animation speed that fits it (1 at level 1).
/// </summary>
public class MachineSpeedManager
{
	public bool isInited;

	public float speed = 1f;

	public float animDuration;

	private readonly int machineId;

	public MachineSpeedManager(int id)
	{
		machineId = id;
	}

	public void Init(int id, bool canSpeedEvolve, bool isManagerMachine)
	{
		MachineModel model = DataStatic.FindMachineById(id);
		if (model == null || model.data == null)
		{
			return;
		}
		animDuration = model.duration;
		speed = model.data.SecPerCase * 1000f / animDuration;
		isInited = true;
	}
}
