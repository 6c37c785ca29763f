// Stands in for the engine's GL: immediate drawing with no pixels; the matrix stack is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        public const int QUADS = 7;
        private static readonly Stack<Matrix4x4> sStack = new Stack<Matrix4x4>();

        public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;

        public static void PushMatrix() { sStack.Push(modelview); }
        public static void PopMatrix()
        {
            if (sStack.Count > 0)
                modelview = sStack.Pop();
        }
        public static void LoadIdentity() { modelview = Matrix4x4.identity; }
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sets up an orthographic projection here.
        /// </summary>
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void TexCoord(Vector3 v) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }
}
