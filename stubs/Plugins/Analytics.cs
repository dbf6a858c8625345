// Stand-in for the analytics SDKs (Flurry, AppsFlyer, GameAnalytics, Facebook): each call is recorded in PluginLog and sent nowhere.
using System;
using System.Collections.Generic;

namespace Analytics
{
    public sealed class Flurry
    {
        public static Flurry Instance { get; } = new Flurry();

        public void StartSession(string apiKeyIOS, string apiKeyAndroid) => PluginLog.Add("Flurry", "StartSession", apiKeyIOS, apiKeyAndroid);
        public void LogUserID(string userID) => PluginLog.Add("Flurry", "LogUserID", userID);
        public void LogEvent(string eventName) => PluginLog.Add("Flurry", "LogEvent", eventName);
        public void LogEvent(string eventName, Dictionary<string, string> parameters) =>
            PluginLog.Add("Flurry", "LogEvent", eventName, new Dictionary<string, string>(parameters));
    }
}

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key) => PluginLog.Add("AppsFlyer", "setAppsFlyerKey", key);
    public static void setAppID(string appleAppId) => PluginLog.Add("AppsFlyer", "setAppID", appleAppId);
    public static void setCustomerUserID(string id) => PluginLog.Add("AppsFlyer", "setCustomerUserID", id);
    public static void trackAppLaunch() => PluginLog.Add("AppsFlyer", "trackAppLaunch");
    public static void trackEvent(string eventName, string eventValue) => PluginLog.Add("AppsFlyer", "trackEvent", eventName, eventValue);
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) =>
        PluginLog.Add("AppsFlyer", "trackRichEvent", eventName, new Dictionary<string, string>(eventValues));
}

public class GA : UnityEngine.MonoBehaviour
{
    public static GA_API API { get; } = new GA_API();
    public static GA_Settings SettingsGA { get; } = new GA_Settings();
}

public class GA_API
{
    public GA_Design Design { get; } = new GA_Design();
    public GA_Business Business { get; } = new GA_Business();
}

public class GA_Design
{
    public void NewEvent(string eventName) => PluginLog.Add("GA", "Design.NewEvent", eventName);
    public void NewEvent(string eventName, float eventValue) => PluginLog.Add("GA", "Design.NewEvent", eventName, eventValue);
}

public class GA_Business
{
    public void NewEvent(string eventName, string currency, int amount) => PluginLog.Add("GA", "Business.NewEvent", eventName, currency, amount);
}

public class GA_Settings : UnityEngine.ScriptableObject
{
    public void SetCustomUserID(string customID) => PluginLog.Add("GA", "SetCustomUserID", customID);
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isUnityShown);

// Init completes at once (its callback runs inside the call).
public sealed class FB : UnityEngine.ScriptableObject
{
    /// <summary>
    /// This stub never calls onHideUnity and ignores authResponse. The Facebook SDK calls
    /// onHideUnity when its own screens cover or uncover the game.
    /// </summary>
    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        PluginLog.Add("FB", "Init");
        onInitComplete?.Invoke();
    }

    public static void ActivateApp() => PluginLog.Add("FB", "ActivateApp");
}
