// Stand-in for TextMesh Pro (TMPro): a UI text component that keeps its text and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;

        public void SetText(string sourceText) => text = sourceText;
    }
}
