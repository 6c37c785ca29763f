// Stands in for the engine's player loop: the scene's objects and behaviours, their life
// (Awake, OnEnable, Start, OnDisable, OnDestroy), one frame's steps, coroutines, Invoke,
// end-of-frame destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        // AddComponent names the owner here for the component's constructor.
        [ThreadStatic] internal static GameObject sConstructingFor;

        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        private static readonly List<Invocation> sInvokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> sDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool sQuitSent;

        private class Invocation
        {
            internal MonoBehaviour mOwner;
            internal string mMethod;
            internal float mTime;
        }

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in sObjects)
                if (!go.mDestroyed)
                    list.Add(go);
            return list;
        }

        // ---- creating components and their life ----

        internal static Component CreateComponent(GameObject go, Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (required != null && go.GetComponent(required) == null)
                        go.AddComponent(required);
            }
            GameObject previous = sConstructingFor;
            sConstructingFor = go;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                ExceptionRethrow(e);
                throw;
            }
            finally
            {
                sConstructingFor = previous;
            }
            c.mGameObject = go;
            go.mComponents.Add(c);
            Serializer.FillDefaults(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !go.mIsPrefab)
                sBehaviours.Add(mb);
            return c;
        }

        private static void ExceptionRethrow(TargetInvocationException e)
        {
            if (e.InnerException != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }

        // Awake then OnEnable, when the object is in the scene and active.
        internal static void StartLifeOf(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.mGameObject.mIsPrefab || !c.mGameObject.activeInHierarchy)
                return;
            Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Messages.Send(mb, "Awake");
            }
            if (!mb.mDestroyed && mb.enabled && !mb.mEnableSent && mb.mGameObject.activeInHierarchy)
            {
                mb.mEnableSent = true;
                Messages.Send(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (!mb.mEnableSent)
                return;
            mb.mEnableSent = false;
            Messages.Send(mb, "OnDisable");
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.mAwoken || mb.mDestroyed || mb.mGameObject.mIsPrefab || !mb.mGameObject.activeInHierarchy)
                return;
            if (mb.enabled)
                Wake(mb);
            else
                Sleep(mb);
        }

        // The object and those below it that follow its state: wake or put to sleep their scripts.
        internal static void OnActiveChanged(GameObject go, bool nowActive)
        {
            if (go.mIsPrefab)
                return;
            WalkActive(go, nowActive, true);
        }

        private static void WalkActive(GameObject go, bool nowActive, bool top)
        {
            if (!top && !go.mActiveSelf)
                return;
            foreach (Component c in go.mComponents.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.mDestroyed)
                    continue;
                if (nowActive)
                {
                    if (go.activeInHierarchy)
                        Wake(mb);
                }
                else
                {
                    Sleep(mb);
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.mTransform.mChildren.ToArray())
                WalkActive(child.gameObject, nowActive, false);
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            sDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void Hierarchy(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.mTransform.mChildren)
                Hierarchy(child.gameObject, list);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.mDestroyed)
                return;
            if (go.activeInHierarchy)
                WalkActive(go, false, true);
            List<GameObject> all = new List<GameObject>();
            Hierarchy(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.mAwoken && !mb.mDestroyed)
                        Messages.Send(mb, "OnDestroy");
                }
            Transform parent = go.mTransform.mParent;
            if (parent != null)
            {
                parent.mChildren.Remove(go.mTransform);
                go.mTransform.mParent = null;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.mComponents)
                    Forget(c);
                g.mDestroyed = true;
                sObjects.Remove(g);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.mGameObject.activeInHierarchy)
                    Sleep(mb);
                if (mb.mAwoken)
                    Messages.Send(mb, "OnDestroy");
            }
            c.mGameObject.mComponents.Remove(c);
            Forget(c);
        }

        private static void Forget(Component c)
        {
            c.mDestroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null)
                return;
            sBehaviours.Remove(mb);
            StopCoroutines(mb);
            CancelInvoke(mb, null);
        }

        private static void RunDestroys()
        {
            List<KeyValuePair<Object, float>> due = sDestroys.FindAll(p => p.Value <= Time.time);
            sDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
                if (p.Key)
                    p.Key.DestroyNow();
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.mGameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine);
            sCoroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.mRoutine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.mDone)
            {
                co.mDone = true;
                sCoroutines.Remove(co);
                // Whoever waited on this routine goes on at once, as in the engine.
                foreach (Coroutine waiter in sCoroutines.ToArray())
                    if (waiter.mWait == (object)co && !waiter.mDone)
                        Step(waiter);
                return;
            }
            object wait = co.mRoutine.Current;
            co.mWait = wait;
            co.mYieldFrame = Time.frameCount;
            WaitForSeconds seconds = wait as WaitForSeconds;
            if (seconds != null)
                co.mResumeTime = Time.time + seconds.mSeconds;
            IEnumerator nested = wait as IEnumerator;
            if (nested != null)
                co.mWait = StartCoroutine(co.mOwner, nested);
        }

        // After Update: nulls and other yields from earlier frames, due WaitForSeconds and
        // finished inner routines; at the end of the frame: WaitForEndOfFrame.
        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mDone)
                    continue;
                bool ready;
                // Any yielded value that the tests below do not match, WaitForFixedUpdate
                // included, resumes like null after Update in a later frame, whereas Unity resumes
                // WaitForFixedUpdate after the physics step.
                if (co.mWait is WaitForEndOfFrame)
                    ready = endOfFrame;
                else if (endOfFrame || co.mYieldFrame >= Time.frameCount)
                    ready = false;
                else if (co.mWait is WaitForSeconds)
                    ready = Time.time >= co.mResumeTime;
                else if (co.mWait is Coroutine)
                    ready = ((Coroutine)co.mWait).mDone;
                else
                    ready = true;
                if (ready)
                    Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in sCoroutines.ToArray())
            {
                if (co.mOwner == (object)owner)
                {
                    co.mDone = true;
                    sCoroutines.Remove(co);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            sInvokes.Add(new Invocation { mOwner = owner, mMethod = method, mTime = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            sInvokes.RemoveAll(i => i.mOwner == (object)owner && (method == null || i.mMethod == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in sInvokes.ToArray())
            {
                if (i.mTime > Time.time || !sInvokes.Contains(i))
                    continue;
                sInvokes.Remove(i);
                if (i.mOwner)
                    Messages.CallNamed(i.mOwner, i.mMethod);
            }
        }

        // ---- the frame ----

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.mDestroyed && mb.mAwoken && mb.enabled && mb.mGameObject.activeInHierarchy;
        }

        private static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.mStarted)
                return;
            mb.mStarted = true;
            Messages.Send(mb, "Start");
        }

        private static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
            {
                if (!Runs(mb))
                    continue;
                EnsureStarted(mb);
                if (Runs(mb))
                    Messages.Send(mb, message);
            }
        }

        internal static void RunFrame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Runs(mb))
                    EnsureStarted(mb);
            while (Time.BeginFixedStep())
            {
                SendToAll("FixedUpdate");
                Physics.Step();
                Time.EndFixedStep();
            }
            SendToAll("Update");
            RunInvokes();
            ResumeCoroutines(false);
            SendToAll("LateUpdate");
            RunGUI();
            ResumeCoroutines(true);
            RunDestroys();
            if (EngineHost.QuitRequested && !sQuitSent)
            {
                sQuitSent = true;
                foreach (MonoBehaviour mb in sBehaviours.ToArray())
                    if (!mb.mDestroyed)
                        Messages.Send(mb, "OnApplicationQuit");
            }
            if (Application.sLevelPending)
                LoadLevel();
        }

        // OnGUI once per event: Layout, the queued mouse and key events, then Repaint.
        private static void RunGUI()
        {
            GUI.BeginFrame();
            foreach (Event e in Input.FrameEvents())
            {
                foreach (MonoBehaviour mb in sBehaviours.ToArray())
                {
                    if (!Runs(mb) || !Messages.Has(mb, "OnGUI"))
                        continue;
                    GUI.BeginOnGUI(e);
                    Messages.Send(mb, "OnGUI");
                }
            }
            Event.current = null;
        }

        // At the end of the frame: every root object not kept is destroyed, then the scripts hear
        // of the new level.
        private static void LoadLevel()
        {
            Application.sLevelPending = false;
            foreach (GameObject go in SceneObjects())
                if (!go.mDestroyed && go.mTransform.mParent == null && !go.mDontDestroyOnLoad)
                    DestroyGameObject(go);
            Application.FinishLevelLoad();
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Runs(mb))
                    Messages.Send(mb, "OnLevelWasLoaded", typeof(int), Application.loadedLevel);
        }

        // Everything goes without messages; time, input, drawing and the level start over.
        internal static void Reset()
        {
            foreach (GameObject go in sObjects)
            {
                foreach (Component c in go.mComponents)
                    c.mDestroyed = true;
                go.mDestroyed = true;
            }
            sObjects.Clear();
            sBehaviours.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sDestroys.Clear();
            sQuitSent = false;
        }
    }
}
