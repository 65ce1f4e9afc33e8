// Stand-in for Unity's asset containers (the Unity engine is not on these machines): ScriptableObject,
// and AssetBundle, whose Unity-built contents cannot be read here, so a load request finishes with no
// asset. Also the WWW members that hand over a bundle or an image (WWW itself is in Coroutines.cs).
using System;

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
        internal byte[] m_bytes;
        public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Debug.LogWarning("AssetBundle " + this.name + ": '" + name + "' cannot be read outside Unity");
            return new AssetBundleRequest { isDone = true, progress = 1f };
        }
        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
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
