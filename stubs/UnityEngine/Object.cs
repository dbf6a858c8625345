// Stand-in for UnityEngine's Object and ScriptableObject: names, Unity's null semantics for destroyed objects, Instantiate (hierarchy cloning), Destroy.
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed objects compare equal to null, copies come from the reflective cloner below, and
    /// searches walk the engine loop's list of scene objects; each object's own state is just the
    /// destroyed flag and, for non-components, a stored name.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public string name
        {
            get => this is Component c ? (c.gameObject is null ? "" : c.gameObject.name) : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object o) => o is Object other ? this == other : o is null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static Object Instantiate(Object original) => Cloner.Clone(original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });

        // The object goes at the end of the frame (after the given delay on the stand-in clock).
        public static void Destroy(Object obj) => EngineLoop.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineLoop.ScheduleDestroy(obj, t);
        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Only components on active objects are searched, so asking for GameObject finds nothing
        /// here, unlike Unity, which also returns active GameObjects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Active<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Active<T>().ToArray();

        // The components of type T on active scene objects, in scene order.
        static IEnumerable<T> Active<T>() where T : Object
        {
            foreach (var go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T t && !c.destroyed) yield return t;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            EngineLoop.SendLifecycle(so, "Awake");
            EngineLoop.SendLifecycle(so, "OnEnable");
            return so;
        }
    }

    // Copies what Unity would serialize (public and [SerializeField] fields, [Serializable] classes, lists and arrays
    // of them), remapping references into the cloned hierarchy to the clones.
    static class Cloner
    {
        internal static Object Clone(Object original, Action<Transform> place)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var rootGo = original as GameObject ?? (original as Component)?.gameObject;
            if (rootGo == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var cloneRoot = CloneTree(rootGo, map);
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            cloneRoot.name = rootGo.name + "(Clone)";
            place?.Invoke(cloneRoot.transform);
            EngineLoop.Refresh(cloneRoot);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name);
            map[src] = go;
            go.activeSelfValue = src.activeSelfValue;
            go.layer = src.layer; go.tag = src.tag; go.isStatic = src.isStatic;
            var st = src.transform; var t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (var child in st.children)
                if (!child.gameObject.destroyed) CloneTree(child.gameObject, map).transform.SetParentRaw(t);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var type = src.GetType(); type != null && type != typeof(Object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            // A null field of a [Serializable] class type stays null in the copy, unlike Unity,
            // whose serializer puts a new default instance in such a field.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList list)
            {
                var r = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) r.Add(CopyValue(e, map));
                return r;
            }
            if (v.GetType().IsValueType) return v;
            var copy = New(v.GetType());
            CopyFields(v, copy, map);
            return copy;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}
