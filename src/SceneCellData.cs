using UnityEngine;

/// <summary>
/// Where a debug camera view puts the player model and the camera.
/// </summary>
public class SceneCellData : ScriptableObject
{
	public Vector3 playerModelPos;

	public Vector3 playerModelRot;

	public Vector3 camdir;

	public Vector3 campos;
}
