// Stands in for the engine's GameObject: a named node that holds a Transform and components,
// can be active or not, and is found by name, path or tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mDontDestroyOnLoad;
        // A prefab read from Resources: not in the scene, its behaviours never run.
        internal bool mIsPrefab;
        private string mTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            mIsPrefab = prefab;
            if (!prefab)
                PlayerLoop.Register(this);
            mTransform = (Transform)PlayerLoop.CreateComponent(this, typeof(Transform));
        }

        public Transform transform { get { return mTransform; } }

        // The old shortcuts to the object's Animation and ParticleEmitter.
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

        public string tag
        {
            get { return mTag; }
            // Any string is accepted here, unlike Unity, which throws when the tag is not defined
            // in its tag list.
            set { mTag = value; }
        }

        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!mActiveSelf)
                    return false;
                Transform p = mTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        // The old form of activeSelf/SetActive.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (wasActive != activeInHierarchy)
                PlayerLoop.OnActiveChanged(this, !wasActive);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in new List<Transform>(mTransform.mChildren))
                child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = PlayerLoop.CreateComponent(this, componentType);
            PlayerLoop.StartLifeOf(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in mComponents)
                if (c is T)
                    list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> found = Collect(type, true, false);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in Collect(typeof(T), true, includeInactive))
                list.Add((T)(object)c);
            return list.ToArray();
        }

        // This object's components, then its children's depth first; inactive objects are
        // skipped below this one unless asked for, as in the engine.
        internal List<Component> Collect(Type type, bool children, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInto(list, type, children, includeInactive);
            return list;
        }

        private void CollectInto(List<Component> list, Type type, bool children, bool includeInactive)
        {
            if (children && !includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in mComponents)
                if (type.IsInstanceOfType(c))
                    list.Add(c);
            if (!children)
                return;
            foreach (Transform child in mTransform.mChildren)
                child.gameObject.CollectInto(list, type, true, includeInactive);
        }

        // "Name" anywhere, "/Name" a root, "A/B" a path; active objects only.
        public static GameObject Find(string name)
        {
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (go.name != first || !go.activeInHierarchy)
                    continue;
                if (rootOnly && go.mTransform.parent != null)
                    continue;
                if (slash < 0)
                    return go;
                Transform t = go.mTransform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, while Unity throws for
            // it.
            foreach (GameObject go in PlayerLoop.SceneObjects())
                if (go.mTag == tag && go.activeInHierarchy)
                    list.Add(go);
            return list.ToArray();
        }

        internal override void DestroyNow()
        {
            PlayerLoop.DestroyGameObject(this);
        }
    }
}
