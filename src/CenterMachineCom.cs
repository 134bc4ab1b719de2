using UnityEngine;

/// <summary>
/// The center machine of a chapter.
/// </summary>
public class CenterMachineCom : MonoBehaviour
{
}
