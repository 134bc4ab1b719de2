/*
 * Holds the frame, icon and count references that PropItem fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropItemCom : MonoBehaviour
{
    public Image PropItemImg;
    public Image IconImg;
    public Text NumTxt;

    private void Awake()
    {
    }
}
