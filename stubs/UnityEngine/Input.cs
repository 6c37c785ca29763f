// Stands in for the engine's Input: the mouse, one finger and the keys, played from what the
// host queued (EngineHost.Tap, EngineHost.Key). A tap goes down in the next frame and up in
// the one after; a key is down for one frame. Positions are in screen pixels, bottom-left origin.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly Queue<Vector2> sTaps = new Queue<Vector2>();
        private static readonly Queue<KeyCode> sKeys = new Queue<KeyCode>();
        private static Vector2 sTapPoint;
        private static bool sFingerDown;
        private static bool sMouseDown;
        private static bool sMouseUp;
        private static KeyCode sKeyDown = KeyCode.None;
        private static KeyCode sKeyUp = KeyCode.None;
        private static Touch[] sTouches = new Touch[0];
        internal static Vector2 sGuiMousePosition;

        internal static void QueueTap(float x, float y) { sTaps.Enqueue(new Vector2(x, y)); }
        internal static void QueueKey(KeyCode key) { sKeys.Enqueue(key); }

        internal static void BeginFrame()
        {
            sMouseDown = false;
            sMouseUp = false;
            sKeyUp = sKeyDown;
            sKeyDown = sKeys.Count > 0 ? sKeys.Dequeue() : KeyCode.None;
            if (sFingerDown)
            {
                sFingerDown = false;
                sMouseUp = true;
                sTouches = new Touch[] { MakeTouch(TouchPhase.Ended) };
            }
            else if (sTaps.Count > 0)
            {
                sTapPoint = sTaps.Dequeue();
                sFingerDown = true;
                sMouseDown = true;
                sGuiMousePosition = sTapPoint;
                sTouches = new Touch[] { MakeTouch(TouchPhase.Began) };
            }
            else
            {
                sTouches = new Touch[0];
            }
        }

        private static Touch MakeTouch(TouchPhase phase)
        {
            Touch t = new Touch();
            t.fingerId = 0;
            t.position = mousePosition;
            t.deltaPosition = Vector2.zero;
            t.deltaTime = Time.deltaTime;
            t.phase = phase;
            return t;
        }

        // The GUI events of this frame: Layout, the mouse and key events, then Repaint.
        internal static List<Event> FrameEvents()
        {
            List<Event> events = new List<Event>();
            events.Add(new Event(EventType.Layout));
            if (sMouseDown)
                events.Add(new Event(EventType.MouseDown));
            if (sMouseUp)
                events.Add(new Event(EventType.MouseUp));
            if (sKeyDown != KeyCode.None)
                events.Add(new Event(EventType.KeyDown));
            if (sKeyUp != KeyCode.None)
                events.Add(new Event(EventType.KeyUp));
            events.Add(new Event(EventType.Repaint));
            return events;
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(sGuiMousePosition.x, Screen.height - sGuiMousePosition.y, 0f); }
        }

        public static bool GetMouseButton(int button) { return button == 0 && sFingerDown; }

        public static int touchCount { get { return sTouches.Length; } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }

        // A phone lying flat and still.
        public static Vector3 acceleration { get { return Vector3.zero; } }

        internal static void Reset()
        {
            sTaps.Clear();
            sKeys.Clear();
            sTapPoint = Vector2.zero;
            sGuiMousePosition = Vector2.zero;
            sFingerDown = false;
            sMouseDown = false;
            sMouseUp = false;
            sKeyDown = KeyCode.None;
            sKeyUp = KeyCode.None;
            sTouches = new Touch[0];
        }
    }
}
