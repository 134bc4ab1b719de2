/*
 * MonoBehaviour that hooks Unity's Start and Update calls for a vibration test.
 */
using UnityEngine;

public class VibrationTest : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
