using UnityEngine;

/// <summary>
/// A worker figure at a machine; its model holds the bubble it shows.
/// </summary>
public class WorkerCom : MonoBehaviour
{
	public WorkerModel model = new WorkerModel();

	protected virtual void Awake()
	{
	}
}

public class WorkerModel
{
	public int shoppingBubble;
}
