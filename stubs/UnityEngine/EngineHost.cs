// Stands in for the engine's host side (the player executable): runs whole frames, resets the
// engine for tests, queues taps, presses the device's keys, and shows what the last frame's OnGUI drew.
using System.Collections.Generic;

namespace UnityEngine
{
    // One thing OnGUI drew: its kind ("label", "box", "button", "texture", "textfield"...), its
    // text, its texture's name and its rect in screen coordinates (after GUI.matrix and groups).
    public class DrawCall
    {
        public string Kind;
        public string Text;
        public string Texture;
        public Rect Rect;

        public override string ToString()
        {
            string rect = string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", Rect.x, Rect.y, Rect.width, Rect.height);
            return Kind + " " + rect + (Text != null ? " \"" + Text + "\"" : "") + (Texture != null ? " [" + Texture + "]" : "");
        }
    }

    public static class EngineHost
    {
        public static List<DrawCall> Draws { get; } = new List<DrawCall>();

        public static bool QuitRequested { get; internal set; }

        // Whole frames; stops after the frame in which the game quits.
        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !PlayerLoop.sQuitSent; i++)
                PlayerLoop.RunFrame();
        }

        public static void Reset()
        {
            PlayerLoop.Reset();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Application.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            RenderSettings.Reset();
            Physics.Reset();
            AudioListener.Reset();
            Draws.Clear();
            QuitRequested = false;
        }

        // A finger down at this GUI point (top-left origin, 1200 x 720) in the next frame, up in
        // the frame after.
        public static void Tap(float x, float y)
        {
            Input.QueueTap(x, y);
        }

        // A system key of the device (as the device names it: BACK) pressed now.
        public static void Key(string keyName)
        {
            AndroidJavaObject.PressSystemKey(keyName);
        }
    }
}
