// Stand-in for UnityEngine's MonoBehaviour, coroutines and yield instructions (null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, Coroutine, IEnumerator, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

        // Runs the IEnumerator method of that name, with its one argument if given; StopCoroutine(name) stops it again.
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null, 0);
        public Coroutine StartCoroutine(string methodName, object value) => StartCoroutine(methodName, new[] { value }, 1);

        Coroutine StartCoroutine(string methodName, object[] arguments, int parameters)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName, parameters);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!", this);
                return null;
            }
            return Coroutine.Start(this, (IEnumerator)m.Invoke(this, arguments), methodName);
        }

        public void StopCoroutine(string methodName) => Coroutine.Stop(this, c => c.methodName == methodName);
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(this, c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(this, c => c == routine);
        public void StopAllCoroutines() => Coroutine.Stop(this, c => true);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine, Async }

        internal static readonly List<Coroutine> all = new List<Coroutine>();

        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Wait wait;
        int frame;          // first frame (or end of frame / fixed step of it) at which it may resume
        float wakeTime;
        object waitOn;

        Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner; this.root = root; this.methodName = methodName;
            stack.Push(root);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!", owner);
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            all.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in all)
                if (c.owner == (object)owner && !c.done && match(c)) c.done = true;
        }

        // Runs the routine to its next yield and notes what it waits for.
        void Step()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { done = true; Debug.LogException(e, owner); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count > 0) continue;
                    done = true;
                    // Routines waiting on this one go on at once, as in Unity.
                    foreach (var w in all.ToArray())
                        if (w.wait == Wait.Routine && w.waitOn == this && !w.done && !w.owner.destroyed) w.Step();
                    return;
                }
                var y = top.Current;
                int next = Time.frameCount + 1;
                switch (y)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds ws: wait = Wait.Seconds; wakeTime = Time.time + ws.seconds; frame = next; return;
                    case WaitForEndOfFrame _: wait = Wait.EndOfFrame; frame = EngineLoop.BeforeEndOfFrame ? Time.frameCount : next; return;
                    case WaitForFixedUpdate _: wait = Wait.Fixed; frame = EngineLoop.BeforeFixedUpdate ? Time.frameCount : next; return;
                    case Coroutine other when other.done: continue;
                    case Coroutine other: wait = Wait.Routine; waitOn = other; return;
                    case AsyncOperation op: wait = Wait.Async; waitOn = op; frame = next; return;
                    default: wait = Wait.Frame; frame = next; return;
                }
            }
        }

        bool Ready(int phase)
        {
            if (done || owner.destroyed) return false;
            switch (wait)
            {
                case Wait.EndOfFrame: return phase == 2 && frame <= Time.frameCount;
                case Wait.Fixed: return phase == 0 && frame <= Time.frameCount;
                case Wait.Seconds: return phase == 1 && frame <= Time.frameCount && Time.time >= wakeTime;
                case Wait.Routine: return phase == 1 && ((Coroutine)waitOn).done;
                case Wait.Async: return phase == 1 && frame <= Time.frameCount && ((AsyncOperation)waitOn).isDone;
                default: return phase == 1 && frame <= Time.frameCount;
            }
        }

        // Phase 0: after FixedUpdate; 1: after Update; 2: end of frame.
        internal static void Resume(int phase)
        {
            foreach (var c in all.ToArray())
                if (c.Ready(phase)) c.Step();
            all.RemoveAll(c => c.done || c.owner.destroyed);
        }
    }
}
