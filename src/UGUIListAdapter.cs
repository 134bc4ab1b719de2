using UnityEngine;

/// <summary>
/// A scrolling list whose cells are BaseItemAdapters.
/// </summary>
public class UGUIListAdapter : MonoBehaviour
{
}
