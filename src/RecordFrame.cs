/*
 * Holds one recorded transform sample: its time in seconds, position, rotation, scale and an
 * optional event string.
 */
using UnityEngine;

public struct RecordFrame
{
    public float sec;
    public Vector3 pos;
    public Quaternion rot;
    public Vector3 scale;
    public string evtData;

    public RecordFrame(float t, Vector3 p, Quaternion r, Vector3 s, string e = "")
    {
        sec = t;
        pos = p;
        rot = r;
        scale = s;
        
        evtData = e;
    }

}
