/*
 * Models a thrown object's path between two points in a set time: x and z move at constant speed,
 * and y starts with the upward speed that lets gravity G bring it to the end height at the end
 * time. Queries invert these equations: time at a height, point at a proportional z, and the apex
 * where vertical speed is zero.
 */
using UnityEngine;
public class Radar : MathPath
{
	public const float GRAVITY = 10f;
    public float m_yspeed;
    public float m_xspeed;
    public float m_zspeed;
    
    public float G;

    public Radar(Vector3 start, Vector3 end, float time, float g = GRAVITY)
    {
        m_start = start;
        m_end = end;
        m_time = time;

        G = g;

        // From y(T) = y0 + v·T − G·T²/2 = end: start 0, end 0, T 2, G 10 gives v = 10, and y(2) =
        // 20 − 20 = 0.
        m_yspeed = (m_end.y - m_start.y + G * time * time / 2) / m_time;

        

        //根据水平速度公式 
        //  1.水平方向匀速运动：x = v * t
        m_xspeed = (m_end.x - m_start.x) / m_time;

        // 2.垂直方向匀加速运动：vt = v0 - g * t 在这里g是正数，重力加速度是负数
        // 3.垂直方向平均速度 = (v0 + vt) / 2
        // 4.y = (v0 + vt) * t / 2  
        m_zspeed = (m_end.z - m_start.z) / m_time;
    }

    public override Vector3 GetPointAt(float sec)
    {
        //取3位小数向下取整（单位要大些！）
        float x = (int)((m_start.x + m_xspeed * sec)*1000)/1000f;

        float y = m_start.y + m_yspeed * sec - G * sec * sec / 2;

        float z = (int)((m_start.z + m_zspeed * sec)*1000)/1000f;

        return new Vector3(x, y, z);
    }
    
    public Vector3 GetSpeedAt(float sec, float cell = 0.05f)
	{
		var p1 = GetPointAt(sec);
		var p2 = GetPointAt(sec + cell);
		// A forward difference over cell seconds approximates velocity.
		return (p2 - p1) / (cell);
	}
    
    public override Vector3 GetStartPoint()
    {
        return m_start;
    }

    public override Vector3 GetEndPoint()
    {
        return m_end;
    }

    public override float GetFullTime()
    {
        return m_time;
    }
    
    public override Vector3 GetPointAroundZ(float z)
    {
        var a = (m_end - m_start).z;
        var b = a - z;
        var tt = m_time;
        // t is time × (dz−z)/dz, so the point is at time × z/dz: dz 10, z 4, time 2 gives 0.8 s.
        var t = (tt * b) / a;
        return GetPointAt(tt - t);
    }
    
    public Vector3 GetPointAroundY(float p)
    {
    	var time = GetSecAroundY(p);
		return GetPointAt(time);
    }

    public float GetSecAroundY(float p)
    {
		float g = G;
    	float t1 = -m_yspeed / G + Mathf.Sqrt((m_yspeed * m_yspeed + 2 * g * (m_start.y - p)) / (g * g));
        float t2 = -m_yspeed / G - Mathf.Sqrt((m_yspeed * m_yspeed + 2 * g * (m_start.y - p)) / (g * g));

        // -t1 is the earlier root and -t2 the later: a root before the start is not on the path.
        var time = t1 <= 0 ? -t1 : -t2;
        return time;
    }
    
    public Vector3 GetVertex()
    {
    	float t = m_yspeed / G;
		return GetPointAt(t);
	}
}
