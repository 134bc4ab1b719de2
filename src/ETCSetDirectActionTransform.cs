/*
 * Component listed in the add-component menu under ETC/Example. It holds two axis names and has a
 * Start hook.
 */
using UnityEngine;

[AddComponentMenu("ETC/Example/SetDirectActionTransform")]
public class ETCSetDirectActionTransform : MonoBehaviour
{
    public string axisName1;

    public string axisName2;

    private void Start()
    {
    }
}
