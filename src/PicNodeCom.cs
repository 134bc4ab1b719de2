/*
 * Scene references for a picture row: its frame and icon images.
 */
using UnityEngine;
using UnityEngine.UI;

public class PicNodeCom : MonoBehaviour
{
    public Image PicNodeImg;

    public Image PicIconImg;
    private void Awake()
    {
    }
}
