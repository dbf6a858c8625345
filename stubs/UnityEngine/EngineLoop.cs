// Stand-in for Unity's player loop: the one scene, the frame order (Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys) that a host runs, and message dispatch by method name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Host API: Frame(deltaTime) runs one frame, Frames(n, deltaTime) runs n, Reset() empties the scene and restarts the clock.
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static float fixedAccumulator;
        static int phase = -1;   // -1 between frames, -2 frame start, 0 after a fixed step, 1 update, 2 end of frame

        internal static bool BeforeEndOfFrame => phase != -1 && phase != 2;
        internal static bool BeforeFixedUpdate => phase == -2;
        internal static Action endOfFrameActions;

        // Runs one frame: advances Time by deltaTime (scaled by Time.timeScale), then Start for new components,
        // FixedUpdate steps (each followed by the trigger messages), Update, coroutines, LateUpdate, end-of-frame coroutines and due destroys.
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            phase = -2;
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            for (int steps = 0; fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && steps < 50; steps++)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                CallAll("FixedUpdate");
                Physics.StepTriggers();
                phase = 0;
                Coroutine.Resume(0);
                phase = -2;
            }
            Time.deltaTime = frameDelta;
            phase = 1;
            CallAll("Update");
            Coroutine.Resume(1);
            Animator.TickAll(Time.deltaTime);
            RunStarts();
            CallAll("LateUpdate");
            phase = 2;
            Coroutine.Resume(2);
            var actions = endOfFrameActions;
            endOfFrameActions = null;
            actions?.Invoke();
            RunDestroys();
            Input.EndFrame();
            phase = -1;
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) Frame(deltaTime);
        }

        // Destroys every scene object (OnDisable/OnDestroy run), drops coroutines and pending work, and restarts Time (not its frame count), Input,
        // PlayerPrefs, Random (seed 0) and the Debug log. Registered Resources and levels stay.
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parentTransform == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            Coroutine.all.Clear();
            Animator.all.Clear();
            Collider.all.Clear();
            Physics.ResetTriggers();
            endOfFrameActions = null;
            fixedAccumulator = 0f;
            phase = -1;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Application.ResetLevel();
            Random.seed = 0;
            Debug.ClearEntries();
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.ToArray();

        internal static void AddObject(GameObject go) => objects.Add(go);

        // Takes a registered prefab and its children out of the scene: no more lifecycle calls, queries or raycasts.
        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            RemoveRef(objects, go);
            foreach (var c in go.components) Untrack(c);
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            Track(c);
            if (c is MonoBehaviour mb) RefreshOne(mb);
        }

        // Puts a scene component on the lists the loop, raycasts and animators walk (once).
        static void Track(Component c)
        {
            if (c.tracked || c.destroyed) return;
            c.tracked = true;
            if (c is Collider col) Collider.all.Add(col);
            if (c is Animator an) Animator.all.Add(an);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        // Brings the lifecycle of go and its children in line with their active state: Awake, OnEnable, OnDisable.
        internal static void Refresh(GameObject go)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                Track(c);
                if (c is MonoBehaviour mb) RefreshOne(mb);
            }
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void RefreshOne(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (go == null || go.isAsset || mb.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                active = go.activeInHierarchy;
            }
            bool want = active && mb.enabled && mb.awoken && !mb.destroyed;
            if (want && !mb.enabledCalled) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
            // Deactivating the object (not disabling the script) stops its coroutines, as in Unity.
            if (!go.activeInHierarchy) Coroutine.Stop(mb, _ => true);
        }

        static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in behaviours.ToArray())
                    if (!mb.started && mb.enabledCalled && !mb.destroyed)
                    {
                        mb.started = true; any = true;
                        var r = Call(mb, "Start");
                        if (r is System.Collections.IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
                    }
            }
        }

        static void CallAll(string message)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && mb.enabledCalled && !mb.destroyed && FindMethod(mb.GetType(), message, 0) != null)
                    Call(mb, message);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is null) return;
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            var due = pendingDestroys.FindAll(p => p.Value <= Time.time);
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
        }

        // Destroys at once: OnDisable and OnDestroy for the object (and its children), then it compares equal to null.
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Gather(go, tree);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { Call(mb, "OnDestroy"); }
                go.transform.SetParentRaw(null);
                foreach (var g in tree)
                {
                    foreach (var c in g.components) Forget(c);
                    g.destroyed = true;
                    RemoveRef(objects, g);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'.", comp); return; }
                if (comp is MonoBehaviour mb)
                {
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                Forget(comp);
                if (comp.gameObject is not null) RemoveRef(comp.gameObject.components, comp);
            }
            else obj.destroyed = true;
        }

        static void Gather(GameObject go, List<GameObject> tree)
        {
            if (go.destroyed) return;
            tree.Add(go);
            foreach (var c in go.transform.children.ToArray()) Gather(c.gameObject, tree);
        }

        static void Forget(Component c)
        {
            Untrack(c);
            c.destroyed = true;
        }

        static void Untrack(Component c)
        {
            if (c is MonoBehaviour mb) Coroutine.Stop(mb, _ => true);
            if (!c.tracked) return;
            c.tracked = false;
            if (c is MonoBehaviour b) RemoveRef(behaviours, b);
            if (c is Collider col) RemoveRef(Collider.all, col);
            if (c is Animator an) RemoveRef(Animator.all, an);
        }

        // Removes by reference: Object.Equals treats any two destroyed objects as equal (both are "null").
        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        // Finds an instance method by name with the given number of parameters, searching base classes too (private included).
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a lifecycle message if the script has it; exceptions are logged, as Unity does, and the loop goes on.
        internal static object Call(object target, string message)
        {
            var m = FindMethod(target.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); return null; }
        }

        internal static void SendLifecycle(Object target, string message) => Call(target, message);

        internal static bool SendMessage(MonoBehaviour mb, string name, object value)
        {
            var m1 = FindMethod(mb.GetType(), name, 1);
            var m0 = FindMethod(mb.GetType(), name, 0);
            var m = value != null ? m1 ?? m0 : m0 ?? m1;
            if (m == null) return false;
            object[] args = null;
            if (m.GetParameters().Length == 1)
            {
                var pt = m.GetParameters()[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
            return true;
        }
    }
}
