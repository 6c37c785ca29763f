// Stands in for the engine's Event and EventType: the GUI event that OnGUI is handling. The
// mouse position is in screen coordinates, top-left origin (GUI.matrix is not applied).
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseMove = 2,
        MouseDrag = 3,
        ScrollWheel = 6,
        Repaint = 7,
        Layout = 8,
        Ignore = 11,
        Used = 12,
    }

    public class Event
    {
        public static Event current { get; set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public int button { get; set; }

        public Event() { }

        internal Event(EventType type)
        {
            this.type = type;
            mousePosition = Input.sGuiMousePosition;
        }

        public void Use()
        {
            type = EventType.Used;
        }
    }
}
