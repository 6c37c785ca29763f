// Stands in for the engine's GUISkin: the set of styles the GUI controls use.
using System;

namespace UnityEngine
{
    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle label = new GUIStyle { name = "label", wordWrap = true };
        public GUIStyle textField = new GUIStyle { name = "textfield" };
        public GUIStyle button = new GUIStyle { name = "button", alignment = TextAnchor.MiddleCenter };
        public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
        public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalSlider = new GUIStyle { name = "verticalslider" };
        public GUIStyle verticalSliderThumb = new GUIStyle { name = "verticalsliderthumb" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in new GUIStyle[] { box, label, textField, button, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                    return s;
            foreach (GUIStyle s in customStyles)
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                    return s;
            return null;
        }
    }
}
