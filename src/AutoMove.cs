/*
 * Holds two RectTransforms, a speed, and private positions and timers for its per-frame Update.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour
{
	public RectTransform Target;

	public RectTransform MaskTarget;

	public float Speed;

	private bool isInit;

	private float _time;

	private float _waitTime;

	private Vector2 _curPos;

	private Vector2 _tarPos;

	private void Update()
	{
	}
}
