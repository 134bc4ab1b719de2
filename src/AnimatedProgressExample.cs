/*
 * MonoBehaviour holding an AnimatedProgressbar reference alongside copies of that bar's fill,
 * maximum and speed settings.
 */
using UnityEngine;

public class AnimatedProgressExample : MonoBehaviour
{
    public AnimatedProgressbar m_progressbarUI;

    public bool isSet;

    public float MaxAmount;

    public float Addspeed;

    public float UVspeed;

    public float CurFillAmount;

    private void Awake()
    {
    }
}
