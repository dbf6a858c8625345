// Stand-in for UnityEngine's Animator, RuntimeAnimatorController, AnimatorStateInfo, AnimatorTransitionInfo, AnimationInfo, AnimationClip, AnimationEvent and AnimationCurve: a scriptable fake that keeps parameters and states, moves them as its controller says, draws nothing.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    // Host API: SetState(layer, "Base Layer.Name"), SetNextState and SetTransition move the fake as an animator controller
    // would; the static SetStateLength(name, seconds) says how long a state lasts (1 s unless set, for every animator).
    // The engine loop advances normalizedTime of the current states with the clock (speed applied). With a
    // runtimeAnimatorController, each frame a set trigger moves its layer to the state the controller gives it, and a
    // state played to its end sends its clip event to the object and goes on to its exit state.
    public sealed class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController controller;

        public RuntimeAnimatorController runtimeAnimatorController { get => controller; set => controller = value; }

        internal static readonly List<Animator> all = new List<Animator>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static readonly uint[] crcTable = MakeTable();
        static readonly Dictionary<int, float> lengths = new Dictionary<int, float>();

        sealed class Layer { public int state, next, transition; public float time, weight = 1f; }

        readonly Dictionary<int, Layer> layers = new Dictionary<int, Layer>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly HashSet<int> triggers = new HashSet<int>();
        bool playback;

        public float speed { get; set; } = 1f;

        // CRC-32 of the UTF-8 name: deterministic, and the same value the fake reports as nameHash.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            int hash = unchecked((int)~crc);
            lock (names) names[hash] = name;
            return hash;
        }

        static uint[] MakeTable()
        {
            var t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        Layer L(int layer) { if (!layers.TryGetValue(layer, out var l)) layers[layer] = l = new Layer(); return l; }
        static float Length(int hash) { lock (lengths) return lengths.TryGetValue(hash, out var v) ? v : 1f; }

        AnimatorStateInfo Info(int hash, float time)
        {
            string n;
            lock (names) names.TryGetValue(hash, out n);
            int dot = n == null ? -1 : n.LastIndexOf('.');
            int shortHash = dot >= 0 ? StringToHash(n.Substring(dot + 1)) : hash;
            return new AnimatorStateInfo(hash, shortHash, Length(hash), time);
        }

        public void SetTrigger(string name) => triggers.Add(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(int id) => triggers.Remove(id);
        public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => bools.TryGetValue(StringToHash(name), out var v) && v;
        public void SetFloat(string name, float value) => floats[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(int id) => floats.TryGetValue(id, out var v) ? v : 0f;
        public float GetLayerWeight(int layer) => L(layer).weight;
        public void SetLayerWeight(int layer, float weight) => L(layer).weight = weight;

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            var l = L(layer);
            l.state = stateNameHash; l.time = normalizedTime; l.next = 0; l.transition = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { var l = L(layer); return Info(l.state, l.time); }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { var l = L(layer); return l.next == 0 ? default : Info(l.next, 0f); }
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) => new AnimatorTransitionInfo(L(layer).transition);
        public bool IsInTransition(int layer) => L(layer).next != 0;

        public AnimationInfo[] GetNextAnimationClipState(int layer)
        {
            var l = L(layer);
            return l.next == 0 ? new AnimationInfo[0] : new[] { new AnimationInfo(new AnimationClip(Length(l.next))) };
        }

        public void StartPlayback() => playback = true;
        public void StopPlayback() => playback = false;

        // Takes the controller's transitions of the triggers set, then advances the current states by deltaTime (scaled
        // by speed), as the engine does each frame.
        public void Update(float deltaTime)
        {
            if (controller != null)
                foreach (var move in controller.moves)
                    if (triggers.Contains(move.trigger) && (move.condition == 0 || (bools.TryGetValue(move.condition, out var b) && b) == move.conditionValue))
                    {
                        triggers.Remove(move.trigger);
                        Play(move.state, move.layer, 0f);
                    }
            foreach (var pair in new List<KeyValuePair<int, Layer>>(layers))
            {
                var l = pair.Value;
                float len = Length(l.state);
                if (l.state == 0 || len <= 0f) continue;
                float before = l.time;
                l.time += deltaTime * speed / len;
                if (controller != null && before < 1f && l.time >= 1f) End(pair.Key, l);
            }
        }

        // A state played to its end: its clip event, then its exit state (without one it stays, as a looping clip).
        void End(int layer, Layer l)
        {
            var move = controller.moves.Find(m => m.layer == layer && m.state == l.state);
            if (move == null) return;
            if (move.clipEvent != null) gameObject.SendMessage(move.clipEvent, SendMessageOptions.DontRequireReceiver);
            if (move.exit != 0 && l.state == move.state) Play(move.exit, layer, 0f);
        }

        internal static void TickAll(float deltaTime)
        {
            foreach (var a in all.ToArray())
                if (a.enabled && !a.playback && !a.destroyed && a.gameObject.activeInHierarchy) a.Update(deltaTime);
        }

        public void SetState(int layer, string stateName) => Play(StringToHash(stateName), layer, 0f);
        public void SetNextState(int layer, string stateName) => L(layer).next = stateName == null ? 0 : StringToHash(stateName);
        public void SetTransition(int layer, string userName) => L(layer).transition = userName == null ? 0 : StringToHash(userName);
        public static void SetStateLength(string stateName, float seconds) { lock (lengths) lengths[StringToHash(stateName)] = seconds; }
        public bool IsTriggerSet(string name) => triggers.Contains(StringToHash(name));
    }

    // An animator controller asset, as the host builds it: on each layer, the state a trigger leads to (when the bool
    // named, if any, has the value given), how long it plays, the clip event at its end and the state it then goes to.
    public sealed class RuntimeAnimatorController : Object
    {
        internal sealed class Move
        {
            public int layer, trigger, condition, state, exit;
            public bool conditionValue;
            public string clipEvent;
        }

        internal readonly List<Move> moves = new List<Move>();

        public void AddState(int layer, string trigger, string state, float seconds, string exit = null, string clipEvent = null, string condition = null, bool conditionValue = true)
        {
            Animator.SetStateLength(state, seconds);
            moves.Add(new Move
            {
                layer = layer, trigger = Animator.StringToHash(trigger), state = Animator.StringToHash(state), exit = exit == null ? 0 : Animator.StringToHash(exit),
                clipEvent = clipEvent, condition = condition == null ? 0 : Animator.StringToHash(condition), conditionValue = conditionValue
            });
        }
    }

    public struct AnimatorStateInfo
    {
        readonly int fullHash, shortHash;

        internal AnimatorStateInfo(int fullHash, int shortHash, float length, float normalizedTime)
        {
            this.fullHash = fullHash; this.shortHash = shortHash; this.length = length; this.normalizedTime = normalizedTime;
        }

        public int nameHash => fullHash;
        public float length { get; }
        public float normalizedTime { get; }

        // True for the full path ("Base Layer.Idle") or the bare state name ("Idle").
        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return fullHash != 0 && (h == fullHash || h == shortHash);
        }
    }

    public struct AnimatorTransitionInfo
    {
        readonly int userNameHash;
        internal AnimatorTransitionInfo(int userNameHash) { this.userNameHash = userNameHash; }
        public bool IsUserName(string name) => userNameHash != 0 && Animator.StringToHash(name) == userNameHash;
    }

    public struct AnimationInfo
    {
        internal AnimationInfo(AnimationClip clip) { this.clip = clip; }
        public AnimationClip clip { get; }
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> events = new List<AnimationEvent>();
        internal AnimationClip(float length) { this.length = length; }
        public float length { get; }
        public void AddEvent(AnimationEvent evt) => events.Add(evt);
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    // Keys added with AddKey are joined by straight lines; an empty curve evaluates to 0.
    [Serializable]
    public sealed class AnimationCurve
    {
        [SerializeField] List<Vector2> keys = new List<Vector2>();

        public int AddKey(float time, float value)
        {
            int i = keys.FindIndex(k => k.x > time);
            if (i < 0) i = keys.Count;
            keys.Insert(i, new Vector2(time, value));
            return i;
        }

        public float Evaluate(float time)
        {
            if (keys.Count == 0) return 0f;
            if (time <= keys[0].x) return keys[0].y;
            for (int i = 1; i < keys.Count; i++)
                if (time <= keys[i].x)
                {
                    var a = keys[i - 1]; var b = keys[i];
                    return b.x > a.x ? a.y + (b.y - a.y) * (time - a.x) / (b.x - a.x) : b.y;
                }
            return keys[keys.Count - 1].y;
        }
    }
}
