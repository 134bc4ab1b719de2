using UnityEngine;

/// <summary>
/// Scrolls a material's texture (a harvester's belts); nothing is drawn here.
/// </summary>
public class TextureOffsetAnim : MonoBehaviour
{
}
