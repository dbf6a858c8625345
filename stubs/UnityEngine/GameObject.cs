// Stand-in for UnityEngine's GameObject: components, active state (Awake/OnEnable/OnDisable), layer, tag, SendMessage, primitives.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;   // DontDestroyOnLoad
        internal bool isAsset;      // registered with Resources: outside the scene, never updated
        readonly Transform transformValue;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            Attach(transformValue);
            EngineLoop.AddObject(this);
        }

        public Transform transform => transformValue;
        public GameObject gameObject => this;
        /// <summary>
        /// Any value is kept here; Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is kept here; Unity rejects a tag not defined in its tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transformValue; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfValue) return false;
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            EngineLoop.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var r in req.types)
                    if (r != null && !r.IsAbstract && GetComponent(r) == null) AddComponent(r);
            // Instantiates any type here; Unity gives an error and null for a type that is
            // abstract or not a component.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineLoop.ComponentAdded(c);
            return c;
        }

        internal Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transformValue, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            var go = t.gameObject;
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (var c in go.components)
                if (!c.destroyed && c is T x) list.Add(x);
            foreach (var child in t.children) Collect(child, includeInactive, list);
        }

        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Camera camera => GetComponent<Camera>();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        // Calls the method of that name (no parameter, or one taking value) on every MonoBehaviour of this active object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed)
                        received |= EngineLoop.SendMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            // Unity gives a primitive its default material.
            go.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
            // Here Cylinder, Plane and Quad get no collider and the mesh is empty; in Unity,
            // Cylinder gets a CapsuleCollider, Plane and Quad a MeshCollider, and each primitive
            // gets its built-in mesh.
            if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
            else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
            else if (type == PrimitiveType.Capsule) go.AddComponent<CapsuleCollider>();
            return go;
        }
    }

    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool tracked;   // on the engine loop's lists

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;

        public Rigidbody rigidbody => owner.GetComponent<Rigidbody>();
        public Collider collider => owner.GetComponent<Collider>();
        public Renderer renderer => owner.GetComponent<Renderer>();
        public Camera camera => owner.GetComponent<Camera>();

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName) => owner.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour mb) EngineLoop.RefreshOne(mb); }
        }
    }
}
