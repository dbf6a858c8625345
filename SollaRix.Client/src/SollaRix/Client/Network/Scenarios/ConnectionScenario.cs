/*
 * Drives the client's connection lifecycle: Start hooks NetworkLogic's status and warning events
 * and opens the connection. A Connected status does not raise Connected right away; it first
 * requests the encryption config, and only when that reply arrives is the secret key stored (if
 * encryption is on) and Connected raised. So Connected means connected with encryption settled,
 * and PlayerIdentityScenario starts login from it. A Disconnected status resets the token and
 * raises Disconnected, and Stop detaches every handler and drops all subscribers of both events.
 */
using System.Collections;
using Lidgren.Network;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Credentials;
using UnityEngine;

namespace SollaRix.Client.Network.Scenarios
{
    public sealed class ConnectionScenario : INetworkScenario
    {
        private int reconnectAttempts;
        private int maxReconnectAttempts = 1;

        private ConnectionScenario()
        {
        }

        /// <summary>
        /// Shared instance; the private constructor keeps it the only one.
        /// </summary>
        public static readonly ConnectionScenario Instance = new ConnectionScenario();
        public event System.Action Connected;
        public event System.Action Disconnected;

        void INetworkScenario.Start()
        {
            NetworkLogic.ConnectionStatusChanged += NetworkLogicOnConnectionStatusChanged;
            NetworkLogic.WarningMessage += NetworkLogicOnWarningMessage;
            NetworkLogic.Connect();
        }

        void INetworkScenario.Stop()
        {
            NetworkLogic.ConnectionStatusChanged -= NetworkLogicOnConnectionStatusChanged;
            NetworkLogic.WarningMessage -= NetworkLogicOnWarningMessage;
            NetworkLogic.Instance.Encryption.GetEncryptionConfigResponse -= OnGetEncryptionConfigResponse;
            // Subscribers are dropped here, so anything that wants the events again must reattach
            // after the scenario is restarted.
            Connected = null;
            Disconnected = null;
        }

        public void Reconnect()
        {
            reconnectAttempts = 0;
        }

        private void NetworkLogicOnConnectionStatusChanged(NetConnectionStatus status, string reason)
        {
            Debug.Log("NetConnectionStatus." + status + ": " + reason);
            switch (status)
            {
                case NetConnectionStatus.Connected:
                    // Removing before adding leaves exactly one subscription even if Connected is
                    // reported again before the previous config reply came back.
                    NetworkLogic.Instance.Encryption.GetEncryptionConfigResponse -= OnGetEncryptionConfigResponse;
                    NetworkLogic.Instance.Encryption.GetEncryptionConfigResponse += OnGetEncryptionConfigResponse;
                    NetworkLogic.Instance.Encryption.GetEncryptionConfig();
                    break;
                case NetConnectionStatus.Disconnected:
                    // The stored token is reset before Disconnected subscribers run.
                    NetworkLogic.SetEncryptionToken(string.Empty);
                    Disconnected.SafeInvoke();
                    break;
            }
        }

        private void OnGetEncryptionConfigResponse(EncryptionConfigContainer container)
        {
            // One-shot: detaching first means a later config reply raises Connected only if a new
            // Connected status subscribed the handler again.
            NetworkLogic.Instance.Encryption.GetEncryptionConfigResponse -= OnGetEncryptionConfigResponse;
            // When UseEncryption is false the token is left as is, which after a Disconnected
            // status is the reset value.
            if (container.UseEncryption)
            {
                NetworkLogic.SetEncryptionToken(container.EncryptSecretKey);
            }

            Connected.SafeInvoke();
        }

        private void NetworkLogicOnWarningMessage(string message)
        {
            Debug.LogWarning(message);
        }

        private static IEnumerator ConnectAfterSeconds(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            NetworkLogic.Connect();
        }
    }
}
