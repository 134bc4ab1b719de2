/*
 * Holds the single image a RandomBoxItem sets to the item icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomBoxItemCom : MonoBehaviour
{
    public Image RandomBoxItemImg;

    private void Awake()
    {
    }
}
