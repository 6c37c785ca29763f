// Stands in for the engine's Rigidbody and its enums: a plain body whose velocity (with
// gravity and drag) moves its position each fixed step, within its constraints.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126,
    }

    public enum RigidbodyInterpolation
    {
        None = 0,
        Interpolate = 1,
        Extrapolate = 2,
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }

        /// <summary>
        /// Unlike Unity's physics, nothing here meets colliders, and mass, interpolation and
        /// collision mode play no part; the velocity is only integrated, so a body falls through
        /// any floor.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic)
                return;
            Vector3 v = velocity;
            if (useGravity)
                v = v + Physics.gravity * dt;
            v = v * Math.Clamp(1f - drag * dt, 0f, 1f);
            v = new Vector3(Has(RigidbodyConstraints.FreezePositionX) ? 0f : v.x,
                            Has(RigidbodyConstraints.FreezePositionY) ? 0f : v.y,
                            Has(RigidbodyConstraints.FreezePositionZ) ? 0f : v.z);
            velocity = v;
            transform.position = transform.position + v * dt;

            Vector3 w = angularVelocity * Math.Clamp(1f - angularDrag * dt, 0f, 1f);
            w = new Vector3(Has(RigidbodyConstraints.FreezeRotationX) ? 0f : w.x,
                            Has(RigidbodyConstraints.FreezeRotationY) ? 0f : w.y,
                            Has(RigidbodyConstraints.FreezeRotationZ) ? 0f : w.z);
            angularVelocity = w;
            float speed = w.magnitude;
            if (speed > 0f)
                transform.rotation = Quaternion.AngleAxis(speed * dt * 180f / (float)Math.PI, w) * transform.rotation;
        }

        private bool Has(RigidbodyConstraints c) { return (constraints & c) == c; }
    }
}
