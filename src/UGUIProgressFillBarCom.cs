/*
 * A Unity component that keeps an Image and exposes SetProgress for a float.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressFillBarCom : MonoBehaviour
{
    public Image img;

    private void Awake() {
    }

    public void SetProgress(float v) { }
}
