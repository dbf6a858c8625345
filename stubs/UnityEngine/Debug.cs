// Stand-in for UnityEngine's Debug: log calls go to a list and an event the host reads (and to the Console when WriteToConsole); drawing calls do nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    // Host API: Debug.Entries (everything logged since Reset/ClearEntries), Debug.Logged (raised per entry), Debug.WriteToConsole.
    public static class Debug
    {
        public struct Entry
        {
            public LogType type;
            public string message;
            public Object context;
            public override string ToString() => type + ": " + message;
        }

        static readonly List<Entry> entries = new List<Entry>();

        public static bool WriteToConsole { get; set; } = true;
        public static event Action<Entry> Logged;
        public static IReadOnlyList<Entry> Entries { get { lock (entries) return entries.ToArray(); } }
        public static void ClearEntries() { lock (entries) entries.Clear(); }

        /// <summary>
        /// Always true here; Unity returns true only in the editor or a development build.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void Log(object message, Object context) => Write(LogType.Log, message, context);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message, context);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception, null);
        public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception, context);

        /// <summary>
        /// The drawing calls do nothing here, while Unity draws the line or ray in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(LogType type, object message, Object context)
        {
            var e = new Entry { type = type, message = message?.ToString() ?? "Null", context = context };
            lock (entries) entries.Add(e);
            if (WriteToConsole) (type == LogType.Log ? Console.Out : Console.Error).WriteLine(e.ToString());
            Logged?.Invoke(e);
            Application.CallLogCallback(e.message, type);
        }
    }
}
