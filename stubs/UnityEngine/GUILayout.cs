// Stands in for the engine's GUILayout: controls placed one under another from the top left,
// each as tall as its style says.
namespace UnityEngine
{
    public static class GUILayout
    {
        private static Rect Next(GUIStyle style, string text)
        {
            Vector2 size = style.CalcSize(new GUIContent(text));
            Rect r = new Rect(0f, GUI.sLayoutY, size.x, size.y);
            GUI.sLayoutY += size.y;
            return r;
        }

        public static bool Button(string text)
        {
            return GUI.DoButton(Next(GUI.skin.button, text), text, null);
        }

        public static string TextField(string text, int maxLength)
        {
            return GUI.DoTextField(Next(GUI.skin.textField, text), text);
        }
    }
}
