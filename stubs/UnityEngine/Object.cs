// Stands in for the engine's Object: the base of everything the engine owns (game objects,
// components, assets). Once destroyed it compares equal to null and tests false.
using System;

namespace UnityEngine
{
    public class Object
    {
        private static int sNextInstanceID = 0;
        private int mInstanceID;
        private string mName = "";
        internal bool mDestroyed;

        public Object()
        {
            mInstanceID = ++sNextInstanceID;
        }

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() { return mName; }
        internal virtual void SetObjectName(string value) { mName = value; }

        public HideFlags hideFlags { get; set; }

        public override int GetHashCode() { return mInstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
                return false;
            return CompareObjects(this, o);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return (object)o == null || o.mDestroyed;
        }

        private static bool CompareObjects(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return CompareObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareObjects(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // Destroyed at the end of the frame (or t seconds from now).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj))
                return;
            obj.DestroyNow();
        }

        // Components and game objects tear down their hierarchy; assets are only marked.
        internal virtual void DestroyNow()
        {
            mDestroyed = true;
        }

        // Instantiate of an asset (material, texture...): a copy under a new id.
        internal virtual Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.mInstanceID = ++sNextInstanceID;
            copy.mDestroyed = false;
            copy.mName = mName + "(Clone)";
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component)
                go = ((Component)target).gameObject;
            if (IsNull(go))
                return;
            // A child object or its component marks its root here without complaint; Unity logs
            // that DontDestroyOnLoad only works for root GameObjects or components on them.
            go.transform.root.gameObject.mDontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Serializer.Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serializer.Instantiate(original);
        }
    }
}
