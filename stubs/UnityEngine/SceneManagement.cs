// Stand-in for UnityEngine.SceneManagement: scene files are not written, so loading a scene runs the
// builder that Host registered for its name or build index (EngineLoop.RegisterScene), at the start
// of the next frame as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal SceneManager.Builder m_info;
        internal int m_handle;

        public string name { get { return m_info?.Name; } }
        public int buildIndex { get { return m_info == null ? -1 : m_info.Index; } }
        public bool isLoaded { get { int h = m_handle; return m_info != null && SceneManager.s_loaded.Any(s => s.m_handle == h); } }
        public int handle { get { return m_handle; } }
        public bool IsValid() { return m_info != null; }
        public GameObject[] GetRootGameObjects()
        {
            int h = m_handle;
            return EngineLoop.RootObjects().Where(g => g.m_scene.m_handle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) { return a.m_handle == b.m_handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_handle != b.m_handle; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return m_handle; }
    }

    public static class SceneManager
    {
        internal class Builder { public string Name; public int Index; public Action Build; }
        class Pending { public Builder Info; public LoadSceneMode Mode; public AsyncOperation Op; }

        internal static readonly Dictionary<string, Builder> s_builders = new Dictionary<string, Builder>();
        internal static readonly List<Scene> s_loaded = new List<Scene>();
        static readonly List<Pending> s_pending = new List<Pending>();
        internal static Scene? s_building;
        static Scene s_active;
        static int s_nextHandle = 1;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount { get { return s_loaded.Count; } }
        public static Scene GetSceneAt(int index) { return s_loaded[index]; }
        public static Scene GetActiveScene() { return s_active; }
        public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; s_active = scene; return true; }
        public static Scene GetSceneByName(string name) { return s_loaded.LastOrDefault(s => s.name == name); }
        public static Scene GetSceneByBuildIndex(int index) { return s_loaded.LastOrDefault(s => s.buildIndex == index); }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(Find(sceneName), mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(Find(sceneBuildIndex), mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(Find(sceneName), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(Find(sceneBuildIndex), LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(Find(sceneName), mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(Find(sceneBuildIndex), mode); }

        /// <summary>
        /// Only names registered with RegisterScene resolve here. Unity also accepts a scene's
        /// path.
        /// </summary>
        static Builder Find(string name)
        {
            if (name != null && s_builders.TryGetValue(name, out Builder b)) return b;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return null;
        }
        static Builder Find(int index)
        {
            Builder b = s_builders.Values.FirstOrDefault(x => x.Index == index);
            if (b == null) Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
            return b;
        }

        static AsyncOperation Queue(Builder info, LoadSceneMode mode)
        {
            if (info == null) return null;
            var op = new AsyncOperation();
            s_pending.Add(new Pending { Info = info, Mode = mode, Op = op });
            return op;
        }

        internal static void RunPendingLoads()
        {
            foreach (Pending p in s_pending.ToArray())
            {
                s_pending.Remove(p);
                if (p.Mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.RootObjects()) if (!go.m_dontDestroy) EngineLoop.DestroyNow(go);
                    s_loaded.Clear();
                }
                var scene = new Scene { m_info = p.Info, m_handle = s_nextHandle++ };
                s_loaded.Add(scene);
                if (p.Mode == LoadSceneMode.Single || s_loaded.Count == 1) s_active = scene;
                s_building = scene;
                EngineLoop.BeginBatch();
                try { p.Info.Build(); }
                finally { EngineLoop.EndBatch(); s_building = null; }
                p.Op.progress = 1f;
                p.Op.isDone = true;
                // Only sceneLoaded is raised. Unity also raises sceneUnloaded for the replaced
                // scenes and activeSceneChanged when the active scene changes.
                sceneLoaded?.Invoke(scene, p.Mode);
            }
        }

        internal static void Reset() { s_loaded.Clear(); s_pending.Clear(); s_active = default(Scene); s_building = null; }
    }
}
