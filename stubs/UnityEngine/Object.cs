// Stand-in for UnityEngine.Object (the Unity engine is not on these machines): names, destruction
// that makes an object compare equal to null, Instantiate by cloning, and the Find* queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive(this); }
        public override int GetHashCode() { return GetInstanceID(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = IsAlive(a), bAlive = IsAlive(b);
            if (!aAlive || !bAlive) return aAlive == bAlive;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (IsAlive(obj)) EngineLoop.QueueDestroy(obj, Time.time + t); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, so assets are destroyed like any object. Unity
        /// refuses to destroy an asset with this argument false and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Instantiate(original);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return clone;
        }
        public static Object Instantiate(Object original, Transform parent)
        {
            Object clone = Instantiate(original);
            Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            if (t != null) t.SetParent(parent, false);
            return clone;
        }
        public static Object Instantiate(Object original)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) return Cloner.CloneAsset(original);
            GameObject copy = Cloner.CloneTree(go);
            if (original is Component c) return copy.GetComponents(c.GetType()).ElementAt(Array.IndexOf(go.GetComponents(c.GetType()), c));
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_components)
                    if (type.IsInstanceOfType(c) && !c.m_destroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>Copies object trees for Instantiate: every component's fields, with references into the copied tree pointed at the copies.</summary>
    static class Cloner
    {
        public static GameObject CloneTree(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            EngineLoop.BeginBatch();
            try
            {
                GameObject copy = CopyObjects(original, null, map);
                copy.name = original.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component src && !(src is Transform))
                        CopyFields(src, (Component)pair.Value, map);
                return copy;
            }
            finally { EngineLoop.EndBatch(); }
        }

        static GameObject CopyObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            if (parent != null) go.transform.SetParent(parent, false);
            // An inactive prefab root gives an active clone here. In Unity, instantiating an
            // inactive prefab gives an inactive instance.
            go.m_activeSelf = src.m_activeSelf || (parent == null && src.m_isPrefab);
            go.tag = src.tag; go.layer = src.layer;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = go.AddComponentUnfilled(c.GetType());
                map[c] = nc;
            }
            foreach (Transform child in src.transform.m_children.ToArray())
                CopyObjects(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Every instance field below Component is copied, private and [NonSerialized] ones too;
        /// only fields declared on Behaviour or MonoBehaviour are skipped. Unity clones only
        /// serialized fields and leaves the rest at their defaults. Collections other than
        /// List&lt;T&gt; and arrays stay shared with the original.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(src);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array arr && arr.GetType().GetElementType() is Type et && typeof(Object).IsAssignableFrom(et))
                    {
                        var na = Array.CreateInstance(et, arr.Length);
                        for (int i = 0; i < arr.Length; i++) { object e = arr.GetValue(i); na.SetValue(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e, i); }
                        v = na;
                    }
                    else if (v is UnityEngine.Events.UnityEventBase ev) v = ev.CopyFor(map);
                    else if (v is System.Collections.IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                        v = CopyList(list, map);
                    f.SetValue(dst, v);
                }
        }

        /// <summary>A serialized list is copied, not shared, as Unity does: references into the tree are
        /// pointed at the copies and [Serializable] class elements (e.g. NGUI's EventDelegate) are copied
        /// field by field, their [NonSerialized] fields left unset.</summary>
        static System.Collections.IList CopyList(System.Collections.IList list, Dictionary<Object, Object> map)
        {
            var copy = (System.Collections.IList)Activator.CreateInstance(list.GetType());
            foreach (object e in list)
            {
                object v = e;
                if (e is Object eo) { if (map.TryGetValue(eo, out Object me)) v = me; }
                else if (e != null && e.GetType().IsClass && !(e is string) && Attribute.IsDefined(e.GetType(), typeof(SerializableAttribute)))
                {
                    v = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(e.GetType());
                    for (Type t = e.GetType(); t != null && t != typeof(object); t = t.BaseType)
                        foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        {
                            if (f.IsNotSerialized) continue;
                            object fv = f.GetValue(e);
                            f.SetValue(v, fv is Object fo && map.TryGetValue(fo, out Object fm) ? fm : fv);
                        }
                }
                copy.Add(v);
            }
            return copy;
        }

        public static Object CloneAsset(Object original)
        {
            var copy = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
            for (Type t = original.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.GetValue(original));
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
