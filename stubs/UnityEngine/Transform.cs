// Stands in for the engine's Transform: an object's place in the hierarchy and its local and
// world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Vector3 mLocalPosition = new Vector3(0f, 0f, 0f);
        private Quaternion mLocalRotation = Quaternion.identity;
        private Vector3 mLocalScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        // Keeps the world position, rotation and scale unless told not to, as the engine does.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == mParent)
                return;
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            if (mParent != null)
                mParent.mChildren.Remove(this);
            bool wasActive = gameObject.activeInHierarchy;
            mParent = parent;
            if (parent != null)
                parent.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
                mLocalScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy)
                PlayerLoop.OnActiveChanged(gameObject, !wasActive);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.mParent != null)
                    t = t.mParent;
                return t;
            }
        }

        public int childCount { get { return mChildren.Count; } }

        public IEnumerator GetEnumerator() { return new List<Transform>(mChildren).GetEnumerator(); }

        // A child by name, or a path of names ("A/B"), inactive ones included.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform c in t.mChildren)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Vector3 localPosition
        {
            get { return mLocalPosition; }
            set { mLocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return mLocalRotation; }
            set { mLocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return mLocalScale; }
            set { mLocalScale = value; }
        }

        public Vector3 position
        {
            get { return mParent != null ? mParent.TransformPoint(mLocalPosition) : mLocalPosition; }
            set { mLocalPosition = mParent != null ? mParent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return mParent != null ? mParent.rotation * mLocalRotation : mLocalRotation; }
            set { mLocalRotation = mParent != null ? Quaternion.Inverse(mParent.rotation) * value : value; }
        }

        // The world scale, taken as the product of the local scales (exact without skew).
        public Vector3 lossyScale
        {
            get { return mParent != null ? Vector3.Scale(mParent.lossyScale, mLocalScale) : mLocalScale; }
        }

        /// <summary>
        /// Read-only in this stub; Unity's forward can also be set to turn the object toward a
        /// direction.
        /// </summary>
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
        // Setting it turns the object the shortest way from world up, as the engine does.
        public Vector3 up
        {
            get { return rotation * new Vector3(0f, 1f, 0f); }
            set { rotation = Quaternion.FromToRotation(new Vector3(0f, 1f, 0f), value); }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 p = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, position);
            return mParent != null ? mParent.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            Vector3 p = mParent != null ? mParent.InverseTransformPoint(position) : position;
            p = Quaternion.Inverse(mLocalRotation) * (p - mLocalPosition);
            return new Vector3(Div(p.x, mLocalScale.x), Div(p.y, mLocalScale.y), Div(p.z, mLocalScale.z));
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir.magnitude > 1E-06f)
                rotation = Quaternion.LookRotation(dir, new Vector3(0f, 1f, 0f));
        }

        // Degrees about the object's own axes.
        public void Rotate(Vector3 eulerAngles)
        {
            mLocalRotation = mLocalRotation * Quaternion.Euler(eulerAngles);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        private static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
