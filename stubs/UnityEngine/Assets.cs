// Stand-in for Unity's asset containers (the Unity engine is not on these machines): ScriptableObject,
// and AssetBundle. Unity-built bundles cannot be read here, so a bundle file is a placeholder: a JSON
// object naming each asset it holds, {"name": {"type": "GameObject", "components": ["SkinnedMeshRenderer"],
// "children": {"Child": {...}}}, "other": {"type": "SomeScriptableObject", "fields": {...}}} (// comment
// lines allowed). Loading an asset gives a blank object of that type and name: a GameObject with the
// listed blank components and child objects, kept out of the scenes as a prefab is, or an asset with the
// listed field values. The WWW member that hands over a bundle is in Coroutines.cs with WWW.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            EngineLoop.Call(so, "Awake");
            EngineLoop.Call(so, "OnEnable");
            return so;
        }
    }

    public class AssetBundle : Object
    {
        static readonly JsonDocumentOptions s_readOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        static readonly JsonSerializerOptions s_fieldOptions = new JsonSerializerOptions { IncludeFields = true };

        internal byte[] m_bytes;
        Dictionary<string, JsonElement> m_contents;
        /// <summary>Assets already loaded, so a second load gives the same object, as in Unity.</summary>
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        /// <summary>Done at once; asset is null when the bundle holds no asset of that name and type.</summary>
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { isDone = true, progress = 1f, asset = LoadAsset(name, type) };
        }
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }

        Object LoadAsset(string name, Type type)
        {
            if (m_loaded.TryGetValue(name, out Object loaded))
                return loaded != null && type.IsInstanceOfType(loaded) ? loaded : null;
            if (m_contents == null) m_contents = ReadContents();
            if (!m_contents.TryGetValue(name, out JsonElement entry)) return null;
            Type assetType = FindType(entry.GetProperty("type").GetString());
            if (assetType == null || !type.IsAssignableFrom(assetType)) return null;
            Object asset = assetType == typeof(GameObject) ? MakeGameObject(name, entry) : MakeAsset(name, assetType, entry);
            m_loaded[name] = asset;
            return asset;
        }

        Dictionary<string, JsonElement> ReadContents()
        {
            var contents = new Dictionary<string, JsonElement>(StringComparer.OrdinalIgnoreCase);
            if (m_bytes == null || m_bytes.Length == 0) return contents;
            using (JsonDocument doc = JsonDocument.Parse(m_bytes, s_readOptions))
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    contents[p.Name] = p.Value.Clone();
            return contents;
        }

        /// <summary>An inactive object outside the scenes, as a prefab is; Instantiate gives active copies.</summary>
        static GameObject MakeGameObject(string name, JsonElement entry)
        {
            EngineLoop.BeginBatch();
            var go = new GameObject(name);
            go.SetActive(false);
            go.m_isPrefab = true;
            AddContents(go, entry);
            EngineLoop.EndBatch();
            DontDestroyOnLoad(go);
            return go;
        }

        /// <summary>The entry's "components" (type names) and "children" (name: entry of the same form).</summary>
        static void AddContents(GameObject go, JsonElement entry)
        {
            if (entry.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                    go.AddComponent(FindType(c.GetString()));
            if (entry.TryGetProperty("children", out JsonElement children))
                foreach (JsonProperty child in children.EnumerateObject())
                {
                    var childObject = new GameObject(child.Name);
                    childObject.transform.SetParent(go.transform, false);
                    AddContents(childObject, child.Value);
                }
        }

        static Object MakeAsset(string name, Type type, JsonElement entry)
        {
            Object asset = typeof(ScriptableObject).IsAssignableFrom(type)
                ? ScriptableObject.CreateInstance(type)
                : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (entry.TryGetProperty("fields", out JsonElement fields))
                foreach (JsonProperty p in fields.EnumerateObject())
                {
                    FieldInfo f = type.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(asset, p.Value.Deserialize(f.FieldType, s_fieldOptions));
                }
            return asset;
        }

        /// <summary>A game type by its name, or an engine type by its name without "UnityEngine.".</summary>
        static Type FindType(string typeName)
        {
            Assembly assembly = typeof(AssetBundle).Assembly;
            return assembly.GetType(typeName) ?? assembly.GetType("UnityEngine." + typeName);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>There is no Java VM here: every call logs and returns the type's default.</summary>
    public class AndroidJavaObject
    {
        protected readonly string m_className;
        public AndroidJavaObject(string className, params object[] args) { m_className = className; }
        public void CallStatic(string methodName, params object[] args) { Log(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName); return default(T); }
        void Log(string methodName) { Debug.Log("Android " + m_className + "." + methodName + ": no Java VM here"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
