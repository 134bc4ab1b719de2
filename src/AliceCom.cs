/*
 * Holds the canvas, left and right images and head and body sprite renderers for the Alice
 * character, with methods for sorting order, alpha fading and skipping.
 */
using UnityEngine;
using UnityEngine.UI;

public class AliceCom : MonoBehaviour
{
    public Image RightImg;
    public Image LeftImg;
    public Image LeftCloseImg;
    public Image RightCloseImg;
    public Canvas Gobj;
    public SpriteRenderer Head;
    public SpriteRenderer Body;


    void Awake()
    {
    }
    public void SetOrderLayer(int layerOrder)
    {

    }


    public void AnimAlpha(float from, float to, float sec)
    {

    }

    /// <summary>
    /// Her talk is skipped: she leaves.
    /// </summary>
    public void Skip()
    {
        // Skipping deactivates the whole GameObject, so its scripts stop updating and it stops
        // drawing until something activates it again.
        gameObject.SetActive(false);
    }
}
