/*
 * Keeps a center machine reference and a time value; Start is empty.
 */
using DG.Tweening;
using UnityEngine;

public class TestTruck : MonoBehaviour
{
	public CenterMachineCom centerMachine;

	private float lastSec;

	private void Start()
	{
	}
}
