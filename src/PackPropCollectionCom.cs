using UnityEngine;

/// <summary>
/// The packed boxes collected for a delivery: how many to collect, the props they make, and the
/// save key their count is kept under.
/// </summary>
public class PackPropCollectionCom : MonoBehaviour
{
	public int collectionNumber;

	private void Awake()
	{
		Managers.harvest.packContainer.commonBoxCollectionCom = this;
	}

	public void SetCollectionNumber(int num, bool show)
	{
		collectionNumber = num;
		gameObject.SetActive(show);
	}

	public PropInfo CollectProps()
	{
		return new PropInfo { PropId = (int)ePropId.Packed, PropNum = collectionNumber };
	}

	public void RemoveAll()
	{
		collectionNumber = 0;
	}

	public string GetPropInfoDataKey()
	{
		return "CommonBoxCollection";
	}
}
