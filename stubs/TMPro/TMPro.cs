// Stand-in for the TextMesh Pro package (namespace TMPro): text components that keep what they show.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TMP_Text : Behaviour
    {
        public string text = string.Empty;
        public float fontSize;
        public Color color;
        public TextAlignmentOptions alignment;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
