/*
 * Keeps one application controller, created on first read of Instance on a new GameObject that
 * also gets a restart controller and a Chartboost component. Reconnect counts an attempt and
 * starts a network connection. Restart zeroes the count and loads the first scene.
 */
using SollaRix.Client.Extensions;
using SollaRix.Client.Network;
using UnityEngine;

namespace SollaRix.Scripts
{
    public sealed class ApplicationController : MonoBehaviour
    {
        /// <summary>
        /// Assigned only by the Instance getter, so a controller placed in a scene never becomes
        /// it.
        /// </summary>
        private static ApplicationController _instance;

        private bool _automaticRestartEnabled;
        private int reconnectAttempts;

        public static ApplicationController Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("ApplicationController").DontDestroyOnLoad();
                    _instance = go.AddComponent<ApplicationController>();
                    // Set here before anyone can use the instance, because the
                    // AutomaticRestartEnabled setter dereferences it.
                    _instance.ApplicationRestartController = go.AddComponent<ApplicationRestartControllerComponent>();

                    go.AddComponent<ChartboostSDK.Chartboost>();
                }

                return _instance;
            }
        }

        public bool AutomaticRestartEnabled
        {
            get { return _automaticRestartEnabled; }
            set
            {
                _automaticRestartEnabled = value;
                // Inverse link: turning automatic restart off marks pauses as intended.
                ApplicationRestartController.IntendedPause = !_automaticRestartEnabled;
            }
        }

        public int ReconnectAttempts
        {
            get { return reconnectAttempts; }
        }

        public ApplicationRestartControllerComponent ApplicationRestartController { get; private set; }

        public void OnPreloadFinished()
        {
        }

        // public methods

        public static void Reconnect()
        {
            // The counter grows with each call and is reset only by Restart.
            Instance.reconnectAttempts++;
            NetworkLogic.Connect();
        }

        public static void Restart()
        {
            Instance.reconnectAttempts = 0;
            Application.LoadLevel(0);
        }

        // unity calls

        private void Start()
        {
            // Any copy not made by Instance destroys itself, leaving only the created one.
            if (_instance != this)
            {
                Debug.LogError("ApplicationController exists in scene!", gameObject);
                this.Destroy();
            }
        }
    }
}
