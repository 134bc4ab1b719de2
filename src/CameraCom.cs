using UnityEngine;

/// <summary>
/// The scene camera: once given a target it keeps the offset it had from it and follows it.
/// </summary>
public class CameraCom : MonoBehaviour
{
	public Component followTarget;

	/// <summary>
	/// Whether the player may move the camera.
	/// </summary>
	public bool canMove = true;

	private Vector3 offset;

	private void Awake()
	{
		Managers.camera.camCom = this;
		GameEnum.MachinePos = transform.position;
	}

	public void SetFollowTarget(Component target)
	{
		followTarget = target;
		offset = transform.position - target.transform.position;
	}

	private void LateUpdate()
	{
		if (followTarget != null)
		{
			transform.position = followTarget.transform.position + offset;
		}
	}
}
