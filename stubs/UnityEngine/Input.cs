// Stands in for the engine's Input: the mouse and one finger, played from what the host queued
// (EngineHost.Tap). A tap goes down in the next frame and up in the one after. Positions are in
// screen pixels, bottom-left origin.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// BeginFrame plays each queued tap over two frames, pressing finger and mouse in one and
    /// lifting them in the next; touches, GUI events and the mouse position all read that state.
    /// </summary>
    public static class Input
    {
        private static readonly Queue<Vector2> sTaps = new Queue<Vector2>();
        private static Vector2 sTapPoint;
        private static bool sFingerDown;
        private static bool sMouseDown;
        private static bool sMouseUp;
        private static Touch[] sTouches = new Touch[0];
        internal static Vector2 sGuiMousePosition;

        internal static void QueueTap(float x, float y) { sTaps.Enqueue(new Vector2(x, y)); }

        internal static void BeginFrame()
        {
            sMouseDown = false;
            sMouseUp = false;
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

        // The GUI events of this frame: Layout, the mouse events, then Repaint.
        internal static List<Event> FrameEvents()
        {
            List<Event> events = new List<Event>();
            events.Add(new Event(EventType.Layout));
            if (sMouseDown)
                events.Add(new Event(EventType.MouseDown));
            if (sMouseUp)
                events.Add(new Event(EventType.MouseUp));
            events.Add(new Event(EventType.Repaint));
            return events;
        }

        public static Vector3 mousePosition
        {
            get { return new Vector3(sGuiMousePosition.x, Screen.height - sGuiMousePosition.y, 0f); }
        }

        /// <summary>
        /// Only button 0, during a tap's down frame, reads as held; Unity also reports the other
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && sFingerDown; }

        public static int touchCount { get { return sTouches.Length; } }
        public static Touch GetTouch(int index) { return sTouches[index]; }
        public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }

        // A phone lying flat and still.
        public static Vector3 acceleration { get { return Vector3.zero; } }

        internal static void Reset()
        {
            sTaps.Clear();
            sTapPoint = Vector2.zero;
            sGuiMousePosition = Vector2.zero;
            sFingerDown = false;
            sMouseDown = false;
            sMouseUp = false;
            sTouches = new Touch[0];
        }
    }
}
