// Stands in for the engine's colliders (Collider, BoxCollider, MeshCollider):
// each is taken as the axis-aligned box around it in the world, for casts, triggers and contacts.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // The body this collider moves with: on its object or one above.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                        return rb;
                }
                return null;
            }
        }

        /// <summary>
        /// Computed even when the collider is disabled or its object inactive, unlike Unity, which
        /// gives an empty box in those cases.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 min, max;
                WorldBox(out min, out max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // The local box of this shape.
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        // The local box's corners taken through the transform, and the box around them.
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c, s;
            LocalBox(out c, out s);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3(c.x + s.x * ((i & 1) == 0 ? -0.5f : 0.5f),
                                             c.y + s.y * ((i & 2) == 0 ? -0.5f : 0.5f),
                                             c.z + s.z * ((i & 4) == 0 ? -0.5f : 0.5f));
                Vector3 w = transform.TransformPoint(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = Vector3.zero;
            s = Vector3.zero;
            if (sharedMesh == null || sharedMesh.vertices.Length == 0)
                return;
            Vector3 min = sharedMesh.vertices[0], max = min;
            foreach (Vector3 p in sharedMesh.vertices)
            {
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            c = (min + max) * 0.5f;
            s = max - min;
        }
    }
}
