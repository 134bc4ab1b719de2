using TMPro;
using UnityEngine;

/// <summary>
/// A label over a scene object.
/// </summary>
public class RectUI : MonoBehaviour
{
	public TextMeshPro text3d;
}
