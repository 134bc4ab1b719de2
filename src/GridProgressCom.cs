using UnityEngine;

/// <summary>
/// A truck slot's task: the item it waits for and how many.
/// </summary>
public class GridProgressCom : MonoBehaviour
{
	public ItemData item;

	public int target;

	public void InitTaskComplete(ItemData item, int target)
	{
		this.item = item;
		this.target = target;
	}
}
