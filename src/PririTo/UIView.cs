using UnityEngine;

namespace PririTo
{
    /// <summary>
    /// Marks the root object of a screen's view.
    /// </summary>
    public class UIView : MonoBehaviour
    {
    }
}
