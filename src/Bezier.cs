/*
 * Evaluates a three-point quadratic Bézier curve over a set duration: GetPointAt turns elapsed
 * seconds into a 0–1 fraction and blends each axis with nested linear interpolations.
 */
using UnityEngine;

public class Bezier
{
	private Vector3 m_middle;
    private Vector3 m_start;
    private Vector3 m_end;
    private float m_time;

    public Bezier(Vector3 start, Vector3 middle, Vector3 end, float time)
    {
        m_start = start;
        m_middle = middle;
        m_end = end;
        m_time = time;
    }
    
    public Vector3 GetPointAt(float sec)
    {
		// Mathf.Lerp clamps t, so times beyond the duration hold the end point.
		float t = sec / m_time;

		float x = Mathf.Lerp(Mathf.Lerp(m_start.x, m_middle.x, t), Mathf.Lerp(m_middle.x, m_end.x, t), t);
		float y = Mathf.Lerp(Mathf.Lerp(m_start.y, m_middle.y, t), Mathf.Lerp(m_middle.y, m_end.y, t), t);
		float z = Mathf.Lerp(Mathf.Lerp(m_start.z, m_middle.z, t), Mathf.Lerp(m_middle.z, m_end.z, t), t);

        return new Vector3(x, y, z);
    }
}
