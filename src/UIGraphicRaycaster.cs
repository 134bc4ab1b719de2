/*
 * Extends Unity's UI GraphicRaycaster with a method that takes a LayerMask.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGraphicRaycaster : GraphicRaycaster
{
    public void SetLayerMask(LayerMask m) { }
}
