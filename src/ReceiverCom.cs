using UnityEngine;

/// <summary>
/// Something that takes props in: a machine mesh, a pile, the pile machine. resType is the prop it
/// takes; Receive hands it num of them at pos.
/// </summary>
public class ReceiverCom : MonoBehaviour
{
	public ePropId resType = ePropId.None;

	protected virtual void Start()
	{
	}

	public virtual void Receive(int num, Vector3 pos)
	{
	}

	public virtual bool CanReceive()
	{
		return false;
	}

	public void SetReceiveResNum(ePropId id)
	{
		resType = id;
	}
}
