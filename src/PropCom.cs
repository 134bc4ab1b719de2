using UnityEngine;

/// <summary>
/// A prop object in the scene (a case, a box): the item it is.
/// </summary>
public class PropCom : MonoBehaviour
{
	public ItemData item;

	public void Init(ItemData item)
	{
		this.item = item;
	}

	public void Init(PropInfo prop)
	{
		this.item = prop.GetItemData();
	}
}
