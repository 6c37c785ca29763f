// Stands in for the engine's Physics: each fixed step moves the bodies, then tells overlapping
// colliders (as world boxes) of their triggers and contacts (Enter, Stay, Exit); rays hit only
// the colliders the code made.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        private static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        private static HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = DefaultGravity;

        internal static void Reset()
        {
            gravity = DefaultGravity;
            sTouching.Clear();
        }

        private static List<T> Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in PlayerLoop.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.mComponents)
                        if (c is T)
                            list.Add((T)c);
            return list;
        }

        private static List<Collider> LiveColliders()
        {
            return Live<Collider>().FindAll(c => c.enabled);
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody rb in Live<Rigidbody>())
                rb.Step(dt);
            Contacts();
        }

        // ---- triggers and contacts ----

        private static void Contacts()
        {
            List<Collider> cols = LiveColliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb)
                        continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynamic = ra != null && !ra.isKinematic || rb != null && !rb.isKinematic;
                    if (!trigger && !dynamic)
                        continue;
                    if (Overlap(a, b))
                        now.Add((a, b));
                }
            foreach (var pair in now)
                Tell(pair.Item1, pair.Item2, sTouching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in sTouching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Tell(pair.Item1, pair.Item2, "Exit");
            sTouching = now;
        }

        /// <summary>
        /// Each collider counts here as its axis-aligned world box, so spheres, capsules and
        /// rotated shapes touch by their bounds, whereas Unity tests each collider's own shape.
        /// </summary>
        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.WorldBox(out amin, out amax);
            b.WorldBox(out bmin, out bmax);
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        private static void Tell(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + phase, typeof(Collider), b);
                Send(b, "OnTrigger" + phase, typeof(Collider), a);
                return;
            }
            Send(a, "OnCollision" + phase, typeof(Collision), MakeCollision(a, b));
            Send(b, "OnCollision" + phase, typeof(Collision), MakeCollision(b, a));
        }

        // One contact at the middle of the overlap; the normal points from other to self along
        // the axis of least overlap.
        private static Collision MakeCollision(Collider self, Collider other)
        {
            Vector3 amin, amax, bmin, bmax;
            self.WorldBox(out amin, out amax);
            other.WorldBox(out bmin, out bmax);
            Vector3 lo = new Vector3(Math.Max(amin.x, bmin.x), Math.Max(amin.y, bmin.y), Math.Max(amin.z, bmin.z));
            Vector3 hi = new Vector3(Math.Min(amax.x, bmax.x), Math.Min(amax.y, bmax.y), Math.Min(amax.z, bmax.z));
            Vector3 depth = hi - lo;
            Vector3 away = (amin + amax) * 0.5f - (bmin + bmax) * 0.5f;
            Vector3 normal;
            if (depth.x <= depth.y && depth.x <= depth.z)
                normal = new Vector3(away.x >= 0f ? 1f : -1f, 0f, 0f);
            else if (depth.y <= depth.z)
                normal = new Vector3(0f, away.y >= 0f ? 1f : -1f, 0f);
            else
                normal = new Vector3(0f, 0f, away.z >= 0f ? 1f : -1f);
            Collision c = new Collision();
            c.collider = other;
            c.contacts = new ContactPoint[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = normal } };
            return c;
        }

        // To the scripts on the collider's object and, if elsewhere, on its body's object.
        private static void Send(Collider self, string message, Type argType, object arg)
        {
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
                targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
                foreach (Component c in go.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    // Only enabled scripts get trigger and collision messages here, whereas Unity
                    // also sends these messages to disabled MonoBehaviours.
                    if (mb != null && mb.enabled && !mb.mDestroyed && go.activeInHierarchy)
                        Messages.Send(mb, message, argType, arg);
                }
        }

        // ---- rays ----

        // The nearest hit within the distance on the layers in the mask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = new RaycastHit();
            if (hits.Length == 0)
                return false;
            hitInfo = hits[0];
            return true;
        }

        // Every hit, nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in LiveColliders())
            {
                // Trigger colliders are always passed over here, whereas Unity's raycasts hit
                // triggers by default.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Vector3 min, max, normal;
                c.WorldBox(out min, out max);
                float dist;
                if (HitBox(origin, dir, min, max, out dist, out normal) && dist <= maxDistance)
                {
                    // Only point, normal and distance are filled in here, whereas Unity's hits
                    // also give the collider, rigidbody and transform struck.
                    RaycastHit hit = new RaycastHit();
                    hit.point = origin + dir * dist;
                    hit.normal = normal;
                    hit.distance = dist;
                    hits.Add(hit);
                }
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        // The slab test: where the ray enters the box, and the face it comes through.
        private static bool HitBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float dist, out Vector3 normal)
        {
            // Because tNear starts at 0, a ray that begins inside a box hits it at distance 0 with
            // a zero normal, whereas Unity reports no hit on a collider the ray starts inside.
            float tNear = 0f, tFar = float.PositiveInfinity;
            normal = Vector3.zero;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(ds[axis]) < 1e-9f)
                {
                    if (os[axis] < mins[axis] || os[axis] > maxs[axis])
                    {
                        dist = 0f;
                        return false;
                    }
                    continue;
                }
                float t1 = (mins[axis] - os[axis]) / ds[axis], t2 = (maxs[axis] - os[axis]) / ds[axis];
                float sign = -1f;
                if (t1 > t2)
                {
                    float tmp = t1; t1 = t2; t2 = tmp;
                    sign = 1f;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
                }
                tFar = Math.Min(tFar, t2);
                if (tNear > tFar)
                {
                    dist = 0f;
                    return false;
                }
            }
            dist = tNear;
            return true;
        }
    }
}
