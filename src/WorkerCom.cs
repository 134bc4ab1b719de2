using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// A worker figure at a machine; its model holds the bubble it shows.
/// </summary>
public class WorkerCom : MonoBehaviour
{
	public WorkerModel model = new WorkerModel();

	/// <summary>
	/// A shop worker: the shop it keeps (number), whether it keeps the till, whether it is in the
	/// truck, its till and whether it is billing.
	/// </summary>
	public bool isShopKeeper;

	public int number;

	public bool inTruck;

	public CalculatingCom calculating;

	public bool billing;

	private NavMeshAgent agent;

	protected virtual void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
	}

	/// <summary>
	/// Standing where it was last sent.
	/// </summary>
	public bool defaultPosition => agent == null || !agent.hasPath;

	/// <summary>
	/// Walks to pos, facing lookAt.
	/// </summary>
	public void MoveTo(Vector3 pos, Vector3 lookAt)
	{
		agent.SetDestination(pos);
		if (lookAt != pos)
		{
			transform.rotation = Quaternion.LookRotation(lookAt - pos);
		}
	}

	/// <summary>
	/// Walks to the end of the spline, on the way back.
	/// </summary>
	public void MoveTo(CurvySpline spline)
	{
		agent.SetDestination(spline.transform.TransformPoint(spline.InterpolateByDistance(spline.Length)));
	}

	public void Bill(bool isBilling)
	{
		billing = isBilling;
	}
}

public class WorkerModel
{
	public int shoppingBubble;
}
