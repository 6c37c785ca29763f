// Stands in for the engine's GUISkin: the set of styles the GUI controls use.

namespace UnityEngine
{
    public class GUISkin : Object
    {
        public GUIStyle textField = new GUIStyle { name = "textfield" };
        public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
    }
}
