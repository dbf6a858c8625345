/*
 * Watches for server disconnects. Below the configured attempt limit it triggers a reconnect. Once
 * the limit is reached it stops listening and shows a panel whose retry button restarts the player
 * identity flow. Initialize must be called to subscribe, and OnDestroy unsubscribes.
 */
using SollaRix.Client;
using SollaRix.Client.Network.Scenarios;

namespace SollaRix.UIScreens.LostServerConnection
{
    public sealed class LostServerConnectionScreenController : UnityEngine.MonoBehaviour
    {
        //UI controls
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject _panel;

        [UnityEngine.SerializeField]
        private UIButtonController _retryButton;

        //cycle methods
        public void Initialize()
        {
            // Falls back to this component's own GameObject when no panel is assigned in the
            // inspector.
            if (_panel == null)
            {
                _panel = gameObject;
            }

            _panel.SetActive(false);
            ConnectionScenario.Instance.Disconnected += OnDisconnected;
        }

        /// <summary>
        /// The click subscription follows the enabled state, so a disabled object leaves no click
        /// handler attached.
        /// </summary>
        private void OnEnable()
        {
            if (_retryButton == null)
            {
                UnityEngine.Debug.LogError("RetryButton reference missing!", this);
                return;
            }

            _retryButton.Click += RetryButtonOnClick;
        }

        private void OnDisable()
        {
            if (_retryButton != null)
            {
                _retryButton.Click -= RetryButtonOnClick;
            }
        }

        private void OnDestroy()
        {
            ConnectionScenario.Instance.Disconnected -= OnDisconnected;
        }

        //event handlers
        private void OnDisconnected()
        {
            int reconnectionAttemption = GameConst.MaxReconnectAttempts;
            int reconnecttAttempts = Scripts.ApplicationController.Instance.ReconnectAttempts;
            if (reconnecttAttempts < reconnectionAttemption)
            {
                Scripts.ApplicationController.Reconnect();
            }
            else
            {
                // After this unsubscribe, later disconnects trigger neither a reconnect nor the
                // panel until Initialize is called again.
                ConnectionScenario.Instance.Disconnected -= OnDisconnected;
                if (_panel != null)
                {
                    _panel.SetActive(true);
                }
            }
        }

        private void RetryButtonOnClick(UIButtonController uiButtonController)
        {
            PlayerIdentityScenario.Instance.Restart();
        }
    }
}
