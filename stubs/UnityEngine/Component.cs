// Stands in for the engine's Component: something attached to a GameObject, reaching its
// object, transform and sibling components.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public Component()
        {
            // AddComponent names the owner before the constructor runs, as the engine does.
            mGameObject = PlayerLoop.sConstructingFor;
        }

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject != null ? mGameObject.mTransform : null; } }

        // The old shortcuts to the object's Renderer, AudioSource and Animation.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        internal override string GetObjectName() { return mGameObject != null ? mGameObject.name : base.GetObjectName(); }
        internal override void SetObjectName(string value)
        {
            if (mGameObject != null)
                mGameObject.name = value;
            else
                base.SetObjectName(value);
        }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            PlayerLoop.DestroyComponent(this);
        }
    }
}
