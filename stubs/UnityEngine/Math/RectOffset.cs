// Stand-in for the engine's RectOffset: edge insets (left, right, top, bottom) of a GUI box.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public RectOffset() { }
    }
}
