// Stand-in for the engine's Rect: a GUI rectangle, top-left origin.
namespace UnityEngine
{
    public struct Rect
    {
        // Plain fields, so that prefabs give them by name.
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }

        // Moving a min edge keeps the max edge, as the engine's.
        public float xMin { get { return x; } set { float oldxmax = xMax; x = value; width = oldxmax - x; } }
        public float yMin { get { return y; } set { float oldymax = yMax; y = value; height = oldymax - y; } }
        public float xMax { get { return width + x; } set { width = value - x; } }
        public float yMax { get { return height + y; } set { height = value - y; } }

        public bool Contains(Vector2 point)
        {
            return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        }
    }
}
