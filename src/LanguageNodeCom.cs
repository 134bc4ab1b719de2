/*
 * Inspector-assigned title text and button for one language entry.
 */
using UnityEngine;

public class LanguageNodeCom : MonoBehaviour
{
    public UnityEngine.UI.Text Title;
    public UnityEngine.UI.Button Button;

    private void Awake() { }
}
