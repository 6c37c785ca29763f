// Stands in for the engine's serializer: the fields it keeps (public or [SerializeField], of
// types it can store) get a fresh value when empty ([Serializable] classes a new instance,
// arrays an empty array, lists a new list, strings ""); Instantiate copies them into the clone;
// a prefab from Resources puts its field values on top.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serializer
    {
        private const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MaxDepth = 10;
        private static readonly Dictionary<Type, List<FieldInfo>> sFields = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        // ---- which fields and types are kept ----

        internal static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> list;
            if (sFields.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            Stack<Type> chain = new Stack<Type>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                chain.Push(t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(AllFields))
                    if (IsSerializedField(f))
                        list.Add(f);
            sFields[type] = list;
            return list;
        }

        private static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                return false;
            return IsSerializableType(f.FieldType, true);
        }

        private static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
                return true;
            if (typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
            if (IsList(t))
                return allowCollection && IsSerializableType(t.GetGenericArguments()[0], false);
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                return true;
            return IsSerializableClass(t);
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition
                && !t.IsPrimitive && !t.IsEnum && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        private static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static object NewInstance(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- defaults on a new component ----

        internal static void FillDefaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly)
                return;
            FillDefaults(c, 0, new HashSet<Type> { c.GetType() });
        }

        private static void FillDefaults(object target, int depth, HashSet<Type> open)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (t == typeof(string))
                {
                    if (v == null)
                        f.SetValue(target, "");
                }
                else if (t.IsArray)
                {
                    if (v == null)
                        f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (IsList(t))
                {
                    if (v == null)
                        f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (IsSerializableClass(t) && !typeof(Object).IsAssignableFrom(t))
                {
                    // The recursion guard: a type already being filled on this path, or too deep.
                    if (depth >= MaxDepth || open.Contains(t))
                        continue;
                    if (v == null)
                    {
                        if (t.IsValueType)
                            continue;
                        v = NewInstance(t);
                    }
                    open.Add(t);
                    FillDefaults(v, depth + 1, open);
                    open.Remove(t);
                    f.SetValue(target, v);
                }
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
                return original.CloneAsset();
            GameObject source = go ?? comp.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // The copy stays asleep while it is built; it wakes once its fields are in.
            GameObject clone = CloneNode(source, null, map, true);
            clone.name = source.name + "(Clone)";
            clone.mTransform.localPosition = source.mTransform.position;
            clone.mTransform.localRotation = source.mTransform.rotation;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component)
                    CopyComponent((Component)pair.Key, (Component)pair.Value, map);
            }
            clone.mActiveSelf = source.mActiveSelf;
            if (clone.activeInHierarchy)
                PlayerLoop.OnActiveChanged(clone, true);
            return go != null ? (Object)clone : (Object)map[comp];
        }

        private static GameObject CloneNode(GameObject source, Transform parent, Dictionary<object, object> map, bool root)
        {
            GameObject clone = new GameObject(source.name);
            clone.mActiveSelf = !root && source.mActiveSelf;
            clone.tag = source.tag;
            clone.layer = source.layer;
            map[source] = clone;
            map[source.mTransform] = clone.mTransform;
            if (parent != null)
            {
                clone.mTransform.mParent = parent;
                parent.mChildren.Add(clone.mTransform);
            }
            clone.mTransform.localPosition = source.mTransform.localPosition;
            clone.mTransform.localRotation = source.mTransform.localRotation;
            clone.mTransform.localScale = source.mTransform.localScale;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed)
                    continue;
                map[c] = clone.GetComponent(c.GetType()) is Component existing && !map.ContainsValue(existing)
                    ? existing
                    : PlayerLoop.CreateComponent(clone, c.GetType());
            }
            foreach (Transform child in source.mTransform.mChildren)
                CloneNode(child.gameObject, clone.mTransform, map, false);
            return clone;
        }

        // The game's kept fields are copied deeply (references into the copied hierarchy point
        // at the copies); the engine's own components copy their whole state.
        private static void CopyComponent(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform)
                return;
            Behaviour fb = from as Behaviour;
            if (fb != null)
                ((Behaviour)to).SetEnabledQuietly(fb.enabled);
            for (Type t = from.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour) || t.Assembly != typeof(Object).Assembly)
                    continue;
                foreach (FieldInfo f in t.GetFields(AllFields))
                    if (!f.IsStatic && !f.IsInitOnly)
                        f.SetValue(to, Remap(f.GetValue(from), map));
            }
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
        }

        // An object of the copied hierarchy becomes its copy; an array is copied so that the two
        // components do not share it.
        private static object Remap(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v is Object && map.TryGetValue(v, out mapped))
                return mapped;
            Array array = v as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return v;
        }

        private static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null)
                return null;
            if (v is Object)
                return Remap(v, map);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string)
                return v;
            if (t.IsArray)
            {
                Array src = (Array)v;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                    dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
                return dst;
            }
            if (IsList(t))
            {
                IList src = (IList)v;
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in src)
                    dst.Add(CopyValue(item, map, depth + 1));
                return dst;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
                return v;
            if (depth >= MaxDepth || !IsSerializableClass(t))
                return v;
            object copy = NewInstance(t);
            foreach (FieldInfo f in SerializedFields(t))
                f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
            return copy;
        }

        // ---- prefabs ----

        internal static GameObject ReadPrefab(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                return ReadNode(doc.RootElement, null, Path.GetFileNameWithoutExtension(file));
        }

        private static GameObject ReadNode(JsonElement node, Transform parent, string defaultName)
        {
            JsonElement e;
            string name = node.TryGetProperty("name", out e) ? e.GetString() : defaultName;
            GameObject go = new GameObject(name, true);
            if (parent != null)
            {
                go.mTransform.mParent = parent;
                parent.mChildren.Add(go.mTransform);
            }
            if (node.TryGetProperty("components", out e))
            {
                foreach (JsonElement c in e.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = FindComponentType(typeName);
                    if (type == null)
                    {
                        Debug.LogError("Prefab '" + name + "': no component type " + typeName);
                        continue;
                    }
                    Component comp = type == typeof(Transform) ? go.mTransform : go.GetComponent(type) ?? PlayerLoop.CreateComponent(go, type);
                    JsonElement fields;
                    if (c.TryGetProperty("fields", out fields))
                        ApplyFields(comp, fields);
                }
            }
            if (node.TryGetProperty("children", out e))
                foreach (JsonElement child in e.EnumerateArray())
                    ReadNode(child, go.mTransform, "GameObject");
            return go;
        }

        internal static Type FindComponentType(string name)
        {
            Type found;
            if (sTypes.TryGetValue(name, out found))
                return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                foreach (Type t in types)
                    if (t != null && (t.FullName == name || t.Name == name) && typeof(Component).IsAssignableFrom(t))
                        found = t;
            }
            if (found != null)
                sTypes[name] = found;
            return found;
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, AllFields);
                if (f != null && !f.IsStatic)
                    return f;
            }
            return null;
        }

        // Sets the named fields (or settable properties) of target from a JSON object.
        private static void ApplyFields(object target, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                // FindField takes any instance field by name, private or [NonSerialized] ones too,
                // and a settable property after that, so prefab JSON can set state that Unity's
                // serializer never stores.
                FieldInfo f = FindField(target.GetType(), p.Name);
                if (f != null)
                {
                    f.SetValue(target, FromJson(p.Value, f.FieldType, f.GetValue(target)));
                    continue;
                }
                PropertyInfo prop = target.GetType().GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, FromJson(p.Value, prop.PropertyType, prop.CanRead ? prop.GetValue(target) : null));
                    continue;
                }
                Debug.LogWarning("Prefab field " + target.GetType().Name + "." + p.Name + " not found");
            }
        }

        private static object FromJson(JsonElement e, Type t, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return null;
            if (t == typeof(string))
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool))
                return e.ValueKind == JsonValueKind.Number ? e.GetDouble() != 0 : e.GetBoolean();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? (object)e.GetString() : e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
                return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : null;
            if (t.IsArray)
            {
                Type elem = t.GetElementType();
                Array arr = Array.CreateInstance(elem, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                    arr.SetValue(FromJson(item, elem, null), i++);
                return arr;
            }
            if (IsList(t))
            {
                Type elem = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement item in e.EnumerateArray())
                    list.Add(FromJson(item, elem, null));
                return list;
            }
            object target = existing;
            if (target == null)
            {
                target = NewInstance(t);
                if (IsSerializableClass(t))
                    FillDefaults(target, 1, new HashSet<Type> { t });
            }
            ApplyFields(target, e);
            return target;
        }
    }
}
