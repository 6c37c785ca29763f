// Stand-in for the engine's Mathf: the float helpers the game's scripts call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float helpers over System.Math, clamping and wrapping as the engine's do.
    /// </summary>
    public struct Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Sin(float f) { return (float)Math.Sin(f); }

        public static float Abs(float f) { return Math.Abs(f); }

        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(float a, float b) { return a < b ? a : b; }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min) value = min;
            else if (value > max) value = max;
            return value;
        }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        // Clamped, as the engine's.
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Math.Abs(t - length);
        }

        /// <summary>
        /// Private in this stub, unlike Unity, where Mathf.Repeat is public.
        /// </summary>
        static float Repeat(float t, float length)
        {
            return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
        }

        // Halves go to the even neighbour, as the engine's.
        public static int RoundToInt(float f) { return (int)Math.Round(f); }

        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }
}
