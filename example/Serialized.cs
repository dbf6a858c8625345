// The host's part of Unity: how serialized data reaches the game's objects. Unity fills the fields it
// serializes (public ones and [SerializeField] ones) from scene and asset files; here they are filled from
// JSON data files and, for the objects a prefab would link, with new objects of the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace SollaRix.Example
{
    public static class Serialized
    {
        /// <summary>
        /// How many objects a prefab links in each array of objects.
        /// </summary>
        public static int ArraySize = 4;

        /// <summary>
        /// The engine and NGUI components that sit on the same object as a game component in the
        /// game's prefabs (a button's UIButton, a bar's widget), added with it.
        /// </summary>
        public static readonly Dictionary<Type, Type[]> Companions = new Dictionary<Type, Type[]>();

        const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The fields Unity would serialize on an object of this type, base classes included.
        /// </summary>
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Instance | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        public static void SetField(object target, string name, object value)
        {
            Fields(target.GetType()).First(f => f.Name == name).SetValue(target, value);
        }

        /// <summary>
        /// Fills the object's serialized fields from a JSON file (comment lines allowed), as Unity
        /// loads an asset: a field the file leaves out keeps its value.
        /// </summary>
        public static T Load<T>(string path, T target)
        {
            var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (var doc = JsonDocument.Parse(System.IO.File.ReadAllText(path), options))
                Fill(target, doc.RootElement);
            return target;
        }

        static void Fill(object target, JsonElement json)
        {
            foreach (var property in json.EnumerateObject())
            {
                var field = Fields(target.GetType()).FirstOrDefault(f => f.Name == property.Name);
                if (field == null)
                    throw new FormatException(target.GetType().Name + " has no serialized field " + property.Name);
                field.SetValue(target, Read(field.FieldType, property.Value));
            }
        }

        static object Read(Type type, JsonElement json)
        {
            if (json.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return json.GetString();
            if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt32());
            if (type.IsPrimitive) return Convert.ChangeType(json.ToString(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                var items = json.EnumerateArray().Select(e => Read(type.GetElementType(), e)).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in json.EnumerateArray()) list.Add(Read(type.GetGenericArguments()[0], e));
                return list;
            }
            var value = Activator.CreateInstance(type, true);
            Fill(value, json);
            return value;
        }

        /// <summary>
        /// Builds what a prefab of this component would hold: the component on a new object, and
        /// every object reference that the game's own serialized fields hold filled with a new child
        /// object of the field's type, as a designer would have linked them. The object stays
        /// inactive, so nothing wakes before its fields are set.
        /// </summary>
        public static GameObject Build(Type type, string name, Transform parent = null)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent, false);
            var component = Add(go, type);
            LinkAll(component, go, new List<object>(), 0);
            return go;
        }

        /// <summary>
        /// Links the component and the game's components that came with it on its object (its
        /// companions and the components it requires), which the prefab links as well.
        /// </summary>
        static void LinkAll(Component component, GameObject owner, List<object> path, int depth)
        {
            Link(component, owner, new List<object>(path) { component }, depth);
            foreach (var other in owner.GetComponents<Component>())
                if (other != component && IsGame(other.GetType()))
                    Link(other, owner, new List<object>(path) { other }, depth);
        }

        static Component Add(GameObject go, Type type)
        {
            // What NGUI sends clicks and presses to has a collider to be hit.
            if (IsGame(type) && (type.GetMethod("OnClick", Instance) != null || type.GetMethod("OnPress", Instance) != null)
                && go.GetComponent<Collider>() == null)
                go.AddComponent<BoxCollider>();
            Type[] companions;
            for (var t = type; t != null; t = t.BaseType)
                if (Companions.TryGetValue(t, out companions))
                    foreach (var companion in companions)
                        if (go.GetComponents<Component>().All(c => !companion.IsInstanceOfType(c)))
                            go.AddComponent(companion);
            return go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type);
        }

        static bool IsGame(Type t)
        {
            return t.Assembly.GetName().Name == "Assembly-CSharp";
        }

        static void Link(object target, GameObject owner, List<object> path, int depth)
        {
            if (depth > 8) return;
            foreach (var field in Fields(target.GetType()))
            {
                if (!IsGame(field.DeclaringType)) continue;
                var type = field.FieldType;
                var value = field.GetValue(target);
                if (value is UnityEngine.Object unityObject ? unityObject != null : value != null)
                {
                    if (!(value is UnityEngine.Object) && IsGame(type) && type.IsClass && !path.Contains(value))
                        Link(value, owner, new List<object>(path) { value }, depth + 1);
                    continue;
                }
                // A reference to an engine or NGUI component of the kind that sits beside the owner
                // (a button's UIButton) links that one.
                var beside = typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && !IsGame(type)
                    ? owner.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) : null;
                var made = beside ?? Make(type, field.Name, owner, path, depth);
                if (made != null) field.SetValue(target, made);
            }
        }

        static object Make(Type type, string name, GameObject owner, List<object> path, int depth)
        {
            var ancestor = path.FirstOrDefault(type.IsInstanceOfType);
            if (ancestor != null) return ancestor;
            if (type == typeof(GameObject)) return Child(name, owner);
            if (type == typeof(Transform)) return Child(name, owner).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var child = Child(name, owner);
                var component = Add(child, type);
                if (IsGame(type)) LinkAll(component, child, path, depth + 1);
                return component;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                return type.IsAbstract ? null : typeof(ScriptableObject).GetMethod("CreateInstance").MakeGenericMethod(type).Invoke(null, null);
            if (type.IsArray)
            {
                // A prefab's lists of linked objects (slots, views, buttons) hold a few of them.
                var element = type.GetElementType();
                var linked = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element) && !element.IsAbstract;
                var array = Array.CreateInstance(element, linked ? ArraySize : 0);
                for (var i = 0; i < array.Length; i++) array.SetValue(Make(element, name + i, owner, path, depth), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(string)) return string.Empty;
            if (IsGame(type) && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var value = Activator.CreateInstance(type);
                Link(value, owner, new List<object>(path) { value }, depth + 1);
                return value;
            }
            return null;
        }

        static GameObject Child(string name, GameObject owner)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }
    }
}
