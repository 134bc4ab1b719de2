using UnityEngine;

public class UITest : MonoBehaviour
{
    /// <summary>
    /// Unity calls Start once, before the first Update, and only while the component is enabled.
    /// </summary>
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
