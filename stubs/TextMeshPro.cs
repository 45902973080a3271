// Stand-in for TextMeshPro (TMPro): text components that hold their text and settings; nothing is
// drawn. Not TextMeshPro's code.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        TopRight = 260
    }

    public class TMP_Text : Graphic
    {
        public string text = string.Empty;
        public float fontSize = 36f;
        public TMP_FontAsset font;
        public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
        public bool enableWordWrapping = true;
        public bool isOverlay;

        public float alpha
        {
            get { return color.a; }
            set { color = new Color(color.r, color.g, color.b, value); }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
