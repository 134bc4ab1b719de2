using UnityEngine;

/// <summary>
/// A manager's figure at a manager machine: which machine and manager it stands for. It shows once
/// the saved manager is unlocked.
/// </summary>
public class BasePotatoManagerCom : MonoBehaviour
{
	public MachineModel machine;

	public ManagerModel manager;

	public void Reset()
	{
		machine = null;
		manager = null;
	}

	public void SetData(MachineModel machine, ManagerModel manager)
	{
		this.machine = machine;
		this.manager = manager;
	}

	public void InitBySaving()
	{
		gameObject.SetActive(manager != null && manager.IsUnlocked());
	}
}
