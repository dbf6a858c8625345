// Stand-in for the support, ads and push SDKs (Helpshift, Chartboost, GCM): calls are recorded in PluginLog; nothing is shown or sent, and a GCM registration is answered with a token.
using System;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        static readonly HelpshiftSdk instance = new HelpshiftSdk();

        public static HelpshiftSdk getInstance() => instance;

        public void install() => PluginLog.Add("Helpshift", "install");
        public void showConversation() => PluginLog.Add("Helpshift", "showConversation");
        public void setUserIdentifier(string identifier) => PluginLog.Add("Helpshift", "setUserIdentifier", identifier);
        public void setNameAndEmail(string userName, string email) => PluginLog.Add("Helpshift", "setNameAndEmail", userName, email);
    }
}

namespace ChartboostSDK
{
    public class Chartboost : UnityEngine.MonoBehaviour { }
}

// Host API: GCM.RaiseError(message) reports an error.
public static class GCM
{
    static Action<string> registered, unregistered, error;
    static string registrationId = "";

    public static void Initialize() => PluginLog.Add("GCM", "Initialize");
    public static void SetRegisteredCallback(Action<string> callback) => registered = callback;
    public static void SetUnregisteredCallback(Action<string> callback) => unregistered = callback;
    public static void SetErrorCallback(Action<string> callback) => error = callback;
    public static string GetRegistrationId() => registrationId;

    // As the push service does, a registration is answered with a token of its own.
    public static void Register(params string[] senderIds)
    {
        PluginLog.Add("GCM", "Register", (object)senderIds);
        registrationId = Guid.NewGuid().ToString("N");
        registered?.Invoke(registrationId);
    }

    public static void RaiseError(string message) => error?.Invoke(message);
}
