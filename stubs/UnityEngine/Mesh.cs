// Stands in for the engine's Mesh: vertices, uvs and triangles kept; normals and bounds worked
// out on request.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        /// <summary>
        /// Changes only in RecalculateBounds in this stub; in Unity, assigning a triangle array
        /// also recalculates the bounds.
        /// </summary>
        public Bounds bounds { get; private set; }

        public void Clear()
        {
            vertices = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
            normals = new Vector3[0];
        }

        // Each vertex's normal: the sum of its triangles' faces, normalized.
        public void RecalculateNormals()
        {
            Vector3[] v = vertices;
            Vector3[] n = new Vector3[v.Length];
            int[] tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(v[tris[i + 1]] - v[tris[i]], v[tris[i + 2]] - v[tris[i]]);
                n[tris[i]] = n[tris[i]] + face;
                n[tris[i + 1]] = n[tris[i + 1]] + face;
                n[tris[i + 2]] = n[tris[i + 2]] + face;
            }
            for (int i = 0; i < n.Length; i++)
                n[i] = n[i].normalized;
            normals = n;
        }

        public void RecalculateBounds()
        {
            Vector3[] v = vertices;
            if (v.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = v[0], max = v[0];
            foreach (Vector3 p in v)
            {
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        // Nothing to reorder for.
        public void Optimize()
        {
        }
    }
}
