/*
 * Unity UI progress bar component drawn through a RawImage. DisallowMultipleComponent allows only
 * one per GameObject. Its public fill, maximum and speed fields share their names with the
 * parameters of Init. AddFill returns an IEnumerator, so it has the shape of a coroutine step.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class AnimatedProgressbar : MonoBehaviour
{
    [Tooltip("Will initialize itself, if enabled")]
    [Header("Specific Setup")]
    public bool isNeedSelfInit;

    [Tooltip("Need to be set in editor")]
    [Header("Specific Setup")]
    public bool isSet;

    public float MaxAmount;

    public float Addspeed;

    public float UVspeed;

    public float CurFillAmount;

    /// <summary>
    /// SerializeField lets this private RawImage be assigned in the Inspector while other classes
    /// cannot reach it.
    /// </summary>
    [SerializeField]
    private RawImage m_barUI;

    private float m_initUvRectWidth;

    private bool m_isInit;

    public float FillAmount
    {
        get
        {
            return default(float);
        }

        set
        {
        }
    }

    private void InitBar()
    {
    }

    private void Awake()
    {
    }

    /// <summary>
    /// The parameters share names with the public fields, so inside this method they hide those
    /// fields. The defaults are fill 0 of maximum 1, add speed 0.004 and UV speed 0.02.
    /// </summary>
    public void Init(float CurFillAmount = 0f, float MaxAmount = 1f, bool isSet = false, float Addspeed = 0.004f, float UVspeed = 0.02f)
    {
    }

    private IEnumerator AddFill()
    {
        return null;
    }

    private void Update()
    {
    }
}
