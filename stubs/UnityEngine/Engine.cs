// Stands in for the Unity player loop: the host-facing Engine class and the internal runtime (callbacks, frames, coroutines, Invoke, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Engine is the host's handle on this imitation of the Unity player loop, and nothing runs by
    /// itself. Each Frame call advances time by the delta the caller passes. It then runs pending
    /// scene loads, Start calls, fixed steps with Rigidbody stepping, Update, Invoke timers,
    /// coroutines, LateUpdate, end-of-frame coroutines and due destroys, in that order. Runtime
    /// holds the state these steps share: live objects, running coroutines, Invoke entries,
    /// scheduled destroys and a cache of message methods found by reflection. Messages such as
    /// Awake or OnEnable go through Call, which skips a missing method and logs any exception
    /// thrown inside it.
    /// </summary>
    public static class Engine
    {
        static string resourcesPath;
        static string prefsPath;

        public static string ResourcesPath
        {
            get { return resourcesPath; }
            set
            {
                resourcesPath = value;
                Resources.ClearCache();
            }
        }

        public static string PrefsPath
        {
            get { return prefsPath; }
            set
            {
                prefsPath = value;
                PlayerPrefs.Load();
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            SceneManager.Register(name, build);
        }

        public static void Frame(float realDelta = 1f / 30f)
        {
            Time.BeginFrame(realDelta);
            SceneManager.ProcessPending();
            Runtime.StartPhase();
            Runtime.FixedPhase();
            Runtime.Broadcast("Update");
            Runtime.InvokePhase();
            Runtime.CoroutinePhase(false);
            Runtime.Broadcast("LateUpdate");
            Runtime.CoroutinePhase(true);
            Runtime.DestroyPhase();
        }

        public static void Run(float realSeconds)
        {
            int frames = (int)Math.Ceiling(realSeconds * 30f - 1e-3f);
            for (int i = 0; i < frames; i++)
            {
                Frame(1f / 30f);
            }
        }

        public static void Quit()
        {
            ToActiveComponents(c => Runtime.Call(c, "OnApplicationQuit"));
            Runtime.DestroyAll();
            PlayerPrefs.Save();
        }

        // The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            ToActiveComponents(c => Runtime.Call(c, "OnApplicationPause", paused));
        }

        static void ToActiveComponents(Action<Component> call)
        {
            foreach (GameObject go in Runtime.Live())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        call(c);
                    }
                }
            }
        }

        public static void Reset()
        {
            Runtime.DestroyAll();
            Runtime.invokes.Clear();
            Runtime.coroutines.Clear();
            Runtime.pendingDestroy.Clear();
            SceneManager.ClearPending();
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            Input.Clear();
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return Runtime.Live(); }
        }

        public static GameObject Find(string name)
        {
            GameObject[] all = Runtime.Live().Where(g => g.name == name).ToArray();
            return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
        }

        public static void FillSerializedFields(GameObject go)
        {
            PrefabRule.Fill(go);
        }
    }

    static class Runtime
    {
        internal static bool assetMode;
        static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        internal sealed class InvokeEntry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float at;
            internal float rate;
        }

        sealed class Restore : IDisposable
        {
            internal bool previous;

            public void Dispose()
            {
                assetMode = previous;
            }
        }

        internal static IDisposable Building(bool asset)
        {
            var r = new Restore { previous = assetMode };
            assetMode = asset;
            return r;
        }

        internal static GameObject[] Live()
        {
            return live.Where(g => !g.destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            live.Add(go);
        }

        internal static void MarkScene(GameObject go)
        {
            go.asset = false;
            Register(go);
            foreach (Transform child in go.transform.children)
            {
                MarkScene(child.gameObject);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            var key = Tuple.Create(type, name, parameterCount);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount && !m.IsGenericMethodDefinition);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static object Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            return m == null ? null : Invoke(c, m, null);
        }

        internal static void Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1);
            if (m != null)
            {
                Invoke(c, m, new[] { arg });
            }
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static bool IsEnabled(Component c)
        {
            return !(c is Behaviour b) || b.enabledField;
        }

        internal static void AwakeAndEnable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.destroyed && !c.enabledState && IsEnabled(c) && c.gameObject.activeInHierarchy)
            {
                c.enabledState = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (go.destroyed || go.asset || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && !go.destroyed && go.activeInHierarchy)
                {
                    AwakeAndEnable(c);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (!go.destroyed && child.parent == go.transform)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, "OnDisable");
                }
                StopCoroutines(r => r.owner == c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static void Enable(Behaviour b)
        {
            b.enabledState = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (b.enabledState)
            {
                b.enabledState = false;
                Call(b, "OnDisable");
            }
        }

        internal static void Reparented(GameObject go, bool wasActive)
        {
            if (go.asset || go.destroyed)
            {
                return;
            }
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                Activate(go);
            }
            else if (wasActive && !now)
            {
                Deactivate(go);
            }
        }

        internal static void ScheduleDestroy(Object o, float t)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                if (go.destroyed)
                {
                    return;
                }
                if (!go.asset && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                CallOnDestroy(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, unlike Unity, which logs an
                // error saying the Transform can't be destroyed and that the GameObject should be
                // destroyed instead.
                if (c.destroyed || c is Transform)
                {
                    return;
                }
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Call(c, "OnDisable");
                }
                if (c.awoken)
                {
                    Call(c, "OnDestroy");
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && !c.destroyed)
                {
                    Call(c, "OnDestroy");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                CallOnDestroy(child.gameObject);
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            live.Remove(go);
            foreach (Component c in go.components)
            {
                Forget(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == c);
            StopCoroutines(r => r.owner == c);
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in Live())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
        }

        internal static void DestroyScene()
        {
            foreach (GameObject go in Live())
            {
                if (go.transform.parent == null && !go.dontDestroyOnLoad)
                {
                    DestroyNow(go);
                }
            }
        }

        static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            foreach (GameObject go in Live())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        yield return mb;
                    }
                }
            }
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledState && mb.gameObject.activeInHierarchy;
        }

        internal static void StartPhase()
        {
            for (int round = 0; round < 10; round++)
            {
                MonoBehaviour[] pending = ActiveBehaviours().Where(mb => !mb.started && mb.enabledState).ToArray();
                if (pending.Length == 0)
                {
                    return;
                }
                foreach (MonoBehaviour mb in pending)
                {
                    if (!mb.started && Running(mb))
                    {
                        mb.started = true;
                        if (Call(mb, "Start") is IEnumerator routine)
                        {
                            StartCoroutine(mb, routine);
                        }
                    }
                }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours().ToArray())
            {
                if (mb.started && Running(mb))
                {
                    Call(mb, message);
                }
            }
        }

        internal static void FixedPhase()
        {
            Time.fixedAccumulator = Math.Min(Time.fixedAccumulator + Time.deltaTime, 0.3333333f);
            while (Time.fixedDeltaTime > 0f && Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast("FixedUpdate");
                foreach (GameObject go in Live())
                {
                    if (go.activeInHierarchy)
                    {
                        foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
                        {
                            rb.Step(Time.fixedDeltaTime);
                        }
                    }
                }
                Time.inFixedStep = false;
            }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.time + time, rate = rate });
        }

        internal static void InvokePhase()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                for (int n = 0; n < 100 && invokes.Contains(e) && Time.time >= e.at - 1e-5f; n++)
                {
                    if (e.rate > 0f)
                    {
                        e.at += e.rate;
                    }
                    else
                    {
                        invokes.Remove(e);
                    }
                    MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                        invokes.Remove(e);
                        break;
                    }
                    Invoke(e.owner, m, null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = y;
                if (y is WaitForSeconds w)
                {
                    c.resumeAt = Time.time + w.m_Seconds;
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in coroutines.Where(match).ToArray())
            {
                Finish(c);
            }
        }

        internal static void CoroutinePhase(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                object w = c.waitFor;
                bool ready;
                if (endOfFrame)
                {
                    ready = w is WaitForEndOfFrame;
                }
                else if (c.steppedFrame == Time.frameCount || w is WaitForEndOfFrame)
                {
                    ready = false;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.time >= c.resumeAt - 1e-5f;
                }
                else if (w is Coroutine inner)
                {
                    ready = inner.done;
                }
                else if (w is AsyncOperation op)
                {
                    ready = op.isDone;
                }
                else
                {
                    ready = true;
                }
                if (ready)
                {
                    Resume(c);
                }
            }
        }

        internal static void DestroyPhase()
        {
            for (int round = 0; round < 10; round++)
            {
                KeyValuePair<Object, float>[] due = pendingDestroy.Where(p => p.Value <= Time.time + 1e-5f).ToArray();
                if (due.Length == 0)
                {
                    return;
                }
                foreach (KeyValuePair<Object, float> p in due)
                {
                    pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            }
        }
    }
}
