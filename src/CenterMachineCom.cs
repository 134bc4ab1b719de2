using UnityEngine;

/// <summary>
/// The center machine of a chapter: its saved model.
/// </summary>
public class CenterMachineCom : MonoBehaviour
{
	public CenterMachineModel model;

	public void Init(CenterMachineModel m)
	{
		model = m;
	}

	public void InitEvts()
	{
	}

	public void DestroyEvts()
	{
	}
}
