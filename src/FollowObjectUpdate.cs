using UnityEngine;

/// <summary>
/// Keeps its object where it was placed relative to a target (as it stands at the first frame
/// after Init) as the target moves.
/// </summary>
public class FollowObjectUpdate : MonoBehaviour
{
	public Transform target;

	private Vector3 offset;

	private bool placed;

	public void Init(Transform target)
	{
		this.target = target;
		placed = false;
	}

	private void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		if (!placed)
		{
			offset = transform.position - target.position;
			placed = true;
		}
		transform.position = target.position + offset;
	}
}
