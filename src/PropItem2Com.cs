/*
 * Holds the inspector references a PropItem2 cell reads; AutoSetColor starts on, letting PropItem2
 * tint the icon by quality.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropItem2Com : MonoBehaviour
{
    public LayoutGroup PropItem2Lygp;
    public Image IconImg;
    public Text ItemNumTxt;
    public bool AutoSetColor = true;

    private void Awake()
    {
    }
}
