// Not a Unity type: fills a new component's serialized fields as a loaded scene would, so that scripts
// find their references: a [Serializable] class gets a new instance, an array or list an empty one, a
// string an empty string, and a Component or GameObject reference a new blank child object of that type
// named after the field; an asset (clip, sprite, material) is a blank placeholder.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    static class SerializedFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>How deep blank child objects may nest; a reference cycle between types stops here.</summary>
        const int MaxDepth = 3;
        [ThreadStatic] static int s_depth;

        public static void Fill(Component c)
        {
            if (c is Transform) return;
            s_depth++;
            try { FillObject(c, c.gameObject, c.GetType(), typeof(Component)); }
            finally { s_depth--; }
        }

        static void FillObject(object target, GameObject owner, Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(object) && !(t.Namespace ?? "").StartsWith("UnityEngine"); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.GetValue(target) != null) continue;
                    object v = Make(f.FieldType, f.Name, owner);
                    if (v != null) f.SetValue(target, v);
                }
        }

        static Object SetName(Object asset, string name) { asset.name = name; return asset; }

        static object Make(Type ft, string fieldName, GameObject owner)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
            {
                if (owner == null || s_depth > MaxDepth || ft.IsAbstract) return null;
                var child = new GameObject(fieldName);
                child.transform.SetParent(owner.transform, false);
                if (ft == typeof(GameObject)) return child;
                if (ft == typeof(Transform)) return child.transform;
                return child.AddComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(ft) is Object asset ? SetName(asset, fieldName) : null;
            if (ft.IsClass && !ft.IsAbstract && ft.GetCustomAttribute<SerializableAttribute>() != null && !typeof(Delegate).IsAssignableFrom(ft)
                && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null && s_depth <= MaxDepth)
            {
                object inst = Activator.CreateInstance(ft);
                s_depth++;
                try { FillObject(inst, null, ft, typeof(object)); }
                finally { s_depth--; }
                return inst;
            }
            return null;
        }
    }
}
