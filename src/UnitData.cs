using UnityEngine;

/// <summary>
/// One player action on a scene object, as analytics reports it.
/// </summary>
public class UnitData
{
	public Vector3 unitPos;

	public string activityType;

	public string positionType;

	public string levelType;

	public int levelNum;

	public string side;

	public string unitType;
}
