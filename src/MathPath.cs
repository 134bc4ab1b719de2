/*
 * Base for timed start-to-end paths; each virtual query returns zero here, and subclasses such as
 * Radar supply the real geometry.
 */
using UnityEngine;

public class MathPath
{
	protected Vector3 m_start;
	protected Vector3 m_end;
	protected float m_time;

	public virtual Vector3 GetPointAt(float sec) { return Vector3.zero; }
	public virtual Vector3 GetStartPoint() { return Vector3.zero; }
	public virtual Vector3 GetEndPoint() { return Vector3.zero; }
	
	public virtual float GetFullTime() { return 0; }
	public virtual float GetCurrentPathLastSec(float z) { return 0f; }
	public virtual Vector3 GetPointAroundZ(float z) { return Vector3.zero; }
}
