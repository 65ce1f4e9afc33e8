// Not a Unity type: the stand-in engine's player loop, which Host drives. It keeps the live objects,
// runs the life cycle (Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy), coroutines,
// Invoke, deferred Destroy and scene loading through builders that Host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Simulated seconds per frame.</summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Component> s_pendingAwake = new List<Component>();
        static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        static int s_batch;

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public float At, Repeat; }

        internal static Scene SceneForNewObjects { get { return SceneManager.s_building ?? SceneManager.GetActiveScene(); } }
        internal static void Register(GameObject go) { s_objects.Add(go); }
        internal static IEnumerable<GameObject> AllObjects() { return s_objects.Where(g => !g.m_destroyed).ToArray(); }

        /// <summary>Registers what builds a scene; SceneManager and Application.LoadLevel run it by name or build index.</summary>
        public static void RegisterScene(string name, int buildIndex, Action build) { SceneManager.s_builders[name] = new SceneManager.Builder { Name = name, Index = buildIndex, Build = build }; }
        /// <summary>Registers what builds a prefab that Resources.Load hands out by path.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { Resources.s_prefabs[path] = build; }

        /// <summary>Root objects of every loaded scene, in creation order.</summary>
        public static GameObject[] RootObjects() { return AllObjects().Where(g => g.transform.parent == null).ToArray(); }

        /// <summary>Runs one frame: pending scene loads, Start, Update, coroutines, Invoke, LateUpdate, then due destroys.</summary>
        public static void Step()
        {
            // Time moves by the fixed FrameTime on each Step, however long the Step really takes,
            // where Unity advances by the measured length of the frame.
            Time.Advance(FrameTime);
            Input.BeginFrame();
            SceneManager.RunPendingLoads();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (!b.isActiveAndEnabled) continue;
                // A behaviour gets Start in the first Step that finds it active and enabled, in
                // the same pass as the other behaviours' Update, and its own first Update only in
                // the next Step; Unity runs pending Start calls before the Update pass and calls
                // Update in that same frame.
                if (!b.m_started)
                {
                    b.m_started = true;
                    object r = Call(b, "Start");
                    if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e, "Start");
                }
                else Call(b, "Update");
            }
            RunCoroutines();
            RunInvokes();
            foreach (Behaviour b in LiveBehaviours()) if (b.isActiveAndEnabled && b.m_started) Call(b, "LateUpdate");
            foreach (var d in s_destroyQueue.ToArray())
                if (d.Value <= Time.time) { s_destroyQueue.Remove(d); DestroyNow(d.Key); }
        }

        /// <summary>Runs frames until the given simulated seconds have passed.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Forgets every scene object and scene: a new start of the game in the same process (tests).
        /// Loaded assets (prefabs, bundle contents) stay, as the statics that cache them do.</summary>
        public static void Reset()
        {
            // What an OnDestroy creates (a singleton it reaches for) goes in the next pass.
            for (int pass = 0; pass < 5 && RootObjects().Any(g => !g.m_isPrefab); pass++)
                foreach (GameObject go in RootObjects()) if (!go.m_isPrefab) DestroyNow(go);
            s_objects.RemoveAll(g => g.m_destroyed || !g.transform.root.gameObject.m_isPrefab);
            s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear(); s_pendingAwake.Clear();
            s_batch = 0;
            SceneManager.Reset();
            Time.Reset();
            PlayerPrefs.Reload();
        }

        static Behaviour[] LiveBehaviours()
        {
            var list = new List<Behaviour>();
            foreach (GameObject go in s_objects.ToArray())
                if (!go.m_destroyed && go.activeInHierarchy)
                    foreach (Component c in go.m_components) if (c is Behaviour b && !b.m_destroyed) list.Add(b);
            return list.ToArray();
        }

        internal static object Call(object target, string method)
        {
            Type type = target.GetType();
            string key = type.FullName + ":" + method;
            if (!s_methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void BeginBatch() { s_batch++; }
        internal static void EndBatch()
        {
            if (--s_batch > 0) return;
            Component[] pending = s_pendingAwake.ToArray();
            s_pendingAwake.Clear();
            foreach (Component c in pending) if (c is Behaviour b) TryAwake(b);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (s_batch > 0) s_pendingAwake.Add(c);
            else TryAwake(b);
        }

        static void TryAwake(Behaviour b)
        {
            if (b.m_destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.m_awoken) { b.m_awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.m_wasEnabled && !b.m_destroyed && b.gameObject.activeInHierarchy) { b.m_wasEnabled = true; Call(b, "OnEnable"); }
        }

        static void Disable(Behaviour b)
        {
            if (!b.m_wasEnabled) return;
            b.m_wasEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (s_pendingAwake.Contains(b) || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) TryAwake(b); else Disable(b);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (nowActive && s_batch > 0) { foreach (Component c in go.GetComponentsInChildren(typeof(Behaviour), false)) if (!s_pendingAwake.Contains(c)) s_pendingAwake.Add(c); return; }
            foreach (Component c in go.GetComponentsInChildren(typeof(Behaviour), true))
            {
                var b = (Behaviour)c;
                if (nowActive) TryAwake(b);
                else if (!b.gameObject.activeInHierarchy)
                {
                    Disable(b);
                    if (b is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float at) { s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj)) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (obj is GameObject go)
            {
                foreach (Component c in go.GetComponentsInChildren(typeof(Behaviour), true))
                    if (c.gameObject.activeInHierarchy) Disable((Behaviour)c);
                Component[] transforms = go.GetComponentsInChildren(typeof(Transform), true);
                foreach (Component c in go.GetComponentsInChildren(typeof(Component), true)) DestroyComponent(c);
                foreach (Component t in transforms) { t.gameObject.m_destroyed = true; s_objects.Remove(t.gameObject); }
                go.transform.Detach();
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && c.gameObject.activeInHierarchy) Disable(b);
                DestroyComponent(c);
                c.gameObject.m_components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvokes(mb, null); }
            if (c is Behaviour b && b.m_awoken) Call(b, "OnDestroy");
            c.m_destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { Owner = owner, Routine = routine, MethodName = name };
            Advance(co);
            if (!co.Done) s_coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_coroutines.Where(c => c.Owner == (object)owner && which(c)).ToArray()) { co.Done = true; s_coroutines.Remove(co); }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner.m_destroyed) { co.Done = true; s_coroutines.Remove(co); continue; }
                if (!Ready(co)) continue;
                Advance(co);
                if (co.Done) s_coroutines.Remove(co);
            }
        }

        static bool Ready(Coroutine co)
        {
            object w = co.Waiting;
            if (co.YieldFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds s: return Time.time >= co.ResumeAt;
                case Coroutine c: return c.Done;
                case AsyncOperation a: return a.isDone;
                case WWW www: return www.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                // WaitForEndOfFrame falls to this case, as null does, so it resumes in the next
                // frame's coroutine pass after Update; Unity resumes it at the end of the current
                // frame, after rendering.
                default: return true;
            }
        }

        static void Advance(Coroutine co)
        {
            bool moved;
            try { moved = co.Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); moved = false; }
            if (!moved) { co.Done = true; return; }
            object w = co.Routine.Current;
            if (w is IEnumerator nested) w = StartCoroutine(co.Owner, nested, null) ?? (object)null;
            co.Waiting = w;
            co.YieldFrame = Time.frameCount;
            if (w is WaitForSeconds s) co.ResumeAt = Time.time + s.m_Seconds;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = Time.time + time, Repeat = repeat });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_invokes.Any(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_invokes.ToArray())
            {
                if (i.At > Time.time || !s_invokes.Contains(i)) continue;
                if (i.Repeat > 0) i.At += i.Repeat; else s_invokes.Remove(i);
                if (i.Owner.m_destroyed) { s_invokes.Remove(i); continue; }
                if (i.Repeat > 0 && !i.Owner.isActiveAndEnabled) continue;
                Call(i.Owner, i.Method);
            }
        }
    }
}
