/// <summary>
/// The backend event of a tap on the cutting machine: which machine.
/// </summary>
public class CUTTING_MACHINE_CLICK_FUNC
{
	public int machineId;

	public CUTTING_MACHINE_CLICK_FUNC(MachineCom machine)
	{
		machineId = machine.GetId();
	}
}
