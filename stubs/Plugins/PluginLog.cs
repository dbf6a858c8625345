// Stand-in support shared by the SDK stand-ins (no SDK of its own): the record of every call the game makes into them, for tests to read.
using System.Collections.Generic;

// Host API: PluginLog.Calls lists each SDK call in order (Sdk, Method, Args); PluginLog.Clear() empties it.
public static class PluginLog
{
    public sealed class Call
    {
        public string Sdk, Method;
        public object[] Args;
        public override string ToString() => Sdk + "." + Method + "(" + string.Join(", ", Args) + ")";
    }

    static readonly List<Call> calls = new List<Call>();

    public static IReadOnlyList<Call> Calls { get { lock (calls) return calls.ToArray(); } }

    public static void Clear() { lock (calls) calls.Clear(); }

    internal static void Add(string sdk, string method, params object[] args)
    {
        lock (calls) calls.Add(new Call { Sdk = sdk, Method = method, Args = args ?? new object[0] });
    }
}
