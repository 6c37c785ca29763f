// Stands in for the engine's script messaging: message methods (Awake, Update, OnGUI...) are
// found by name on the class and its bases, of any visibility, and called when present.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, Type), MethodInfo> sCache = new Dictionary<(Type, string, Type), MethodInfo>();

        // The most derived method of that name taking no argument (or the one argument given).
        internal static MethodInfo Find(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            MethodInfo found;
            if (sCache.TryGetValue(key, out found))
                return found;
            Type[] args = argType == null ? Type.EmptyTypes : new Type[] { argType };
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, Flags, null, args, null);
                if (found != null)
                    break;
            }
            sCache[key] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name)
        {
            return Find(mb.GetType(), name, null) != null;
        }

        // Calls the message if the script has it; a routine it gives runs as a coroutine, and
        // what it throws is logged, as the engine does.
        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, null);
            if (m != null)
                Call(mb, m, null);
        }

        internal static void Send(MonoBehaviour mb, string name, Type argType, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, argType);
            if (m != null)
                Call(mb, m, new object[] { arg });
        }

        // Invoke's form: the method by name, no argument.
        internal static void CallNamed(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, null);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            Call(mb, m, null);
        }

        private static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try
            {
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null && mb)
                mb.StartCoroutine(routine);
        }
    }
}
