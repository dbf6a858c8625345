// Stand-in for UnityEngine's Time, Input, KeyCode, PlayerPrefs, Resources, Application, Screen and SystemInfo: a controllable clock, host-set input, in-memory prefs and a registry of loadable assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The stand-in clock: only EngineLoop.Frame advances it.
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        static float levelLoadTime;

        internal static void Advance(float dt)
        {
            if (dt < 0f) throw new ArgumentOutOfRangeException(nameof(dt));
            frameCount++;
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded() => levelLoadTime = time;

        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = levelLoadTime = 0f;
            // frameCount goes on, as in one Unity process: the game's statics outlive a reset, and
            // a frame number one of them holds must not come round again.
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    // Host API: PressKey/ReleaseKey make GetKeyDown/GetKeyUp true during the next frame; SetAxis sets an axis value until changed.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        public static void PressKey(KeyCode key) => down.Add(key);
        public static void ReleaseKey(KeyCode key) => up.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { EndFrame(); axes.Clear(); }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
    }

    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    // Host API: Register(path, asset) makes Load(path) return that asset; a GameObject registered here becomes a prefab,
    // out of the scene (no lifecycle calls), and so do objects parented or added to it afterwards. Unregistered paths load null.
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject go) EngineLoop.MakeAsset(go);
        }


        public static Object Load(string path) => assets.TryGetValue(path, out var a) && a ? a : null;

        // A component type loads that component of a registered prefab, as in Unity.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var a = Load(path);
            if (a is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(a) ? a : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
        public static void UnloadAsset(Object assetToUnload) { }
    }

    // Host API: RegisterLevel(index, name, build) says how to build a level; LoadLevel runs it at the end of the frame.
    public static class Application
    {
        static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();

        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;
        public static string loadedLevelName { get; private set; } = "";

        public static void RegisterLevel(int index, string name, Action build) => levels[index] = new KeyValuePair<string, Action>(name, build);

        // Like Unity: at the end of the frame every object not kept by DontDestroyOnLoad goes, then the level is built.
        public static void LoadLevel(int index)
        {
            if (!levels.TryGetValue(index, out var level)) { Debug.LogError("Level " + index + " couldn't be loaded: it is not registered."); return; }
            EngineLoop.endOfFrameActions += () =>
            {
                foreach (var go in EngineLoop.SceneObjects())
                    if (go.transform.parentTransform == null && !go.keepOnLoad) EngineLoop.DestroyNow(go);
                loadedLevelName = level.Key;
                Time.LevelLoaded();
                level.Value?.Invoke();
            };
        }

        // Builds the named level beside the current one; the operation is done once the level is built (next frame).
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            var op = new AsyncOperation();
            Action build = null;
            foreach (var l in levels.Values) if (l.Key == levelName) build = l.Value;
            if (build == null) { Debug.LogError("Level '" + levelName + "' couldn't be loaded: it is not registered."); return op; }
            EngineLoop.endOfFrameActions += () => { build(); loadedLevelName = levelName; op.progress = 1f; op.isDone = true; };
            return op;
        }

        // Host API: the address OpenURL was last asked to open (null until then).
        public static string openedURL { get; private set; }

        public static void OpenURL(string url) => openedURL = url;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;

        // One handler at a time, as in Unity; null removes it. Every Debug log call reaches it.
        public static void RegisterLogCallback(LogCallback handler) => logCallback = handler;

        internal static void CallLogCallback(string condition, LogType type) => logCallback?.Invoke(condition, "", type);

        internal static void ResetLevel() { loadedLevelName = ""; targetFrameRate = -1; openedURL = null; }
    }

    // Screen size in pixels; the host changes it with SetResolution.
    public sealed class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    // Device facts; the host may set the device id (the game server keys its state by it).
    public sealed class SystemInfo
    {
        public static string operatingSystem => "Stand-in " + Environment.OSVersion;
        public static string deviceUniqueIdentifier { get; set; } = "standin-device-0001";
    }
}
