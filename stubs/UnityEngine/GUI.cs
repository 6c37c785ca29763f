// Stands in for the engine's immediate-mode GUI: no pixels; each control drawn in the Repaint
// event is recorded in EngineHost.Draws with its rect in screen coordinates (inside its groups,
// through GUI.matrix), and controls answer the frame's mouse events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly Stack<Vector2> sGroups = new Stack<Vector2>();
        private static Vector2 sOffset;
        private static GUISkin sDefaultSkin;
        private static GUISkin sSkin;
        internal static float sLayoutY;

        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Color contentColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Color backgroundColor { get; set; } = new Color(1f, 1f, 1f, 1f);
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }

        public static GUISkin skin
        {
            get
            {
                if (sSkin == null)
                    sSkin = DefaultSkin;
                return sSkin;
            }
            set { sSkin = value; }
        }

        private static GUISkin DefaultSkin
        {
            get
            {
                if (sDefaultSkin == null)
                {
                    sDefaultSkin = new GUISkin();
                    sDefaultSkin.name = "GameSkin";
                }
                return sDefaultSkin;
            }
        }

        // ---- the frame ----

        internal static void BeginFrame()
        {
            EngineHost.Draws.Clear();
        }

        // The state each OnGUI call starts from, as in the engine.
        internal static void BeginOnGUI(Event e)
        {
            Event.current = e;
            sGroups.Clear();
            sOffset = Vector2.zero;
            sLayoutY = 0f;
            color = new Color(1f, 1f, 1f, 1f);
            contentColor = new Color(1f, 1f, 1f, 1f);
            backgroundColor = new Color(1f, 1f, 1f, 1f);
            matrix = Matrix4x4.identity;
            enabled = true;
            changed = false;
            sSkin = null;
        }

        internal static void Reset()
        {
            sGroups.Clear();
            sOffset = Vector2.zero;
            sSkin = null;
            depth = 0;
            Event.current = null;
        }

        // ---- where things land ----

        // The rect in screen coordinates: moved into its groups, then through GUI.matrix.
        internal static Rect ToScreen(Rect r)
        {
            float x0 = r.x + sOffset.x, y0 = r.y + sOffset.y;
            float x1 = x0 + r.width, y1 = y0 + r.height;
            Matrix4x4 m = matrix;
            Vector3[] corners = new Vector3[]
            {
                m.MultiplyPoint3x4(new Vector3(x0, y0, 0f)), m.MultiplyPoint3x4(new Vector3(x1, y0, 0f)),
                m.MultiplyPoint3x4(new Vector3(x0, y1, 0f)), m.MultiplyPoint3x4(new Vector3(x1, y1, 0f)),
            };
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 c in corners)
            {
                minX = Math.Min(minX, c.x);
                minY = Math.Min(minY, c.y);
                maxX = Math.Max(maxX, c.x);
                maxY = Math.Max(maxY, c.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        internal static Vector2 GroupOffset { get { return sOffset; } }

        private static bool Repainting { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

        private static void Record(string kind, Rect rect, string text, Texture texture)
        {
            if (!Repainting)
                return;
            DrawCall d = new DrawCall();
            d.Kind = kind;
            d.Text = text;
            d.Texture = texture != null ? texture.name : null;
            d.Rect = ToScreen(rect);
            EngineHost.Draws.Add(d);
        }

        private static bool MouseIn(Rect rect, EventType type)
        {
            Event e = Event.current;
            return e != null && e.type == type && enabled && ToScreen(rect).Contains(e.mousePosition);
        }

        // ---- controls ----

        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, null); }

        public static void Box(Rect position, string text) { Record("box", position, text, null); }

        // True on the mouse-up inside the button; the press and the release are used up.
        internal static bool DoButton(Rect position, string text, Texture image)
        {
            Record("button", position, text, image);
            if (MouseIn(position, EventType.MouseDown))
            {
                Event.current.Use();
                return false;
            }
            // Any mouse-up inside counts as a click here, even when the press began elsewhere;
            // Unity's button fires only when it also took the press.
            if (MouseIn(position, EventType.MouseUp))
            {
                Event.current.Use();
                changed = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// maxLength and style are ignored in this stub.
        /// </summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return DoTextField(position, text); }

        // No keyboard on screen: the text stays as given.
        internal static string DoTextField(Rect position, string text)
        {
            Record("textfield", position, text, null);
            if (MouseIn(position, EventType.MouseDown))
                Event.current.Use();
            return text;
        }

        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image); }
        /// <summary>
        /// scaleMode and alphaBlend are ignored: the full position is always recorded, whereas
        /// Unity fits the image into it by scaleMode; texCoords are ignored in the same way.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("texture", position, null, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Record("texture", position, null, image); }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend) { Record("texture", position, null, image); }

        // A press inside the slider sets the value at that point.
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            Record("slider", position, null, slider != null ? slider.normal.background : null);
            // Only the press sets the value; dragging does nothing here, while Unity's slider
            // follows the mouse until release.
            if (MouseIn(position, EventType.MouseDown))
            {
                Rect r = ToScreen(position);
                float t = r.width > 0f ? (Event.current.mousePosition.x - r.x) / r.width : 0f;
                Event.current.Use();
                changed = true;
                return leftValue + (rightValue - leftValue) * t;
            }
            return value;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
        {
            Record("slider", position, null, slider != null ? slider.normal.background : null);
            if (MouseIn(position, EventType.MouseDown))
            {
                Rect r = ToScreen(position);
                float t = r.height > 0f ? (Event.current.mousePosition.y - r.y) / r.height : 0f;
                Event.current.Use();
                changed = true;
                return topValue + (bottomValue - topValue) * t;
            }
            return value;
        }

        // ---- groups ----

        public static void BeginGroup(Rect position)
        {
            // Only the offset is kept: content outside the group rect is still recorded whole and
            // still takes clicks, whereas Unity clips a group's content to its rect.
            sGroups.Push(sOffset);
            sOffset = new Vector2(sOffset.x + position.x, sOffset.y + position.y);
        }

        public static void EndGroup()
        {
            if (sGroups.Count > 0)
                sOffset = sGroups.Pop();
        }

        // A group whose content is moved by the scroll position; the position comes back as is.
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            BeginGroup(position);
            BeginGroup(new Rect(-scrollPosition.x, -scrollPosition.y, viewRect.width, viewRect.height));
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            EndGroup();
            EndGroup();
        }
    }
}
