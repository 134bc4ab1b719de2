using UnityEngine;

/// <summary>
/// The warehouse: its piles are its children; it counts the cases forklifts are bringing in.
/// </summary>
public class WareHouseCom : MonoBehaviour
{
	public int takingCase;

	public void TakingCase(int num)
	{
		takingCase += num;
	}
}
