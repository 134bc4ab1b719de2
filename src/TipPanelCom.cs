/*
 * References the tip's background image, message text and message root.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanelCom : MonoBehaviour
{
    public Image BGImg;
    public Text InfoTxt;
    public GameObject InfoRoot;

    private void Awake()
    {
    }
}
