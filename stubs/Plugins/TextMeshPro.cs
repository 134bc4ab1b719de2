// Stand-in for TextMeshPro (TMPro), not the library: a text component that holds its text.
// Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";
        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
