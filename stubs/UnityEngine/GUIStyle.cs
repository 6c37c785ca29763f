// Stands in for the engine's GUIStyle and GUIStyleState: how a GUI control looks. Sizes come from
// a fixed-width font model: each character 0.6 x fontSize wide (fontSize 16 when 0), each line
// 1.2 x fontSize high, plus the padding.
using System;

namespace UnityEngine
{
    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = new Color(0f, 0f, 0f, 1f);

        internal GUIStyleState Copy()
        {
            GUIStyleState s = new GUIStyleState();
            s.background = background;
            s.textColor = textColor;
            return s;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        internal const int DefaultFontSize = 16;

        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth;
        public float fixedHeight;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            normal = other.normal.Copy();
            hover = other.hover.Copy();
            active = other.active.Copy();
            padding = CopyOffset(other.padding);
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
        }

        private static RectOffset CopyOffset(RectOffset o)
        {
            RectOffset r = new RectOffset();
            r.left = o.left;
            r.right = o.right;
            r.top = o.top;
            r.bottom = o.bottom;
            return r;
        }

        /// <summary>
        /// A fontSize of 0 measures as 16 here; in Unity 0 means the font's own size, which need
        /// not be 16.
        /// </summary>
        private float Size { get { return fontSize > 0 ? fontSize : DefaultFontSize; } }
        private float CharWidth { get { return 0.6f * Size; } }

        public float lineHeight { get { return 1.2f * Size; } }

        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = Lines(content);
            int longest = 0;
            foreach (string line in lines)
                longest = Math.Max(longest, line.Length);
            // Every character, space included, gets the same width, so "iii" and "WWW" measure
            // alike; Unity measures each glyph of the font.
            float w = longest * CharWidth, h = lines.Length * lineHeight;
            if (content.image != null)
            {
                w += content.image.width;
                h = Math.Max(h, content.image.height);
            }
            w = fixedWidth > 0f ? fixedWidth : w + padding.left + padding.right;
            h = fixedHeight > 0f ? fixedHeight : h + padding.top + padding.bottom;
            return new Vector2(w, h);
        }

        private static string[] Lines(GUIContent content)
        {
            return (content.text ?? "").Split('\n');
        }
    }
}
