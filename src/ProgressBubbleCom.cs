using UnityEngine;

/// <summary>
/// The bubble over a machine: which bubble it shows, and for whom (-1: nobody in particular).
/// </summary>
public class ProgressBubbleCom : MonoBehaviour
{
	public CollisionsCom CollisionsCom;

	public int bubble;

	public int ownerIndex;

	public void SetData(int bubble, int ownerIndex)
	{
		this.bubble = bubble;
		this.ownerIndex = ownerIndex;
		gameObject.SetActive(true);
	}
}
