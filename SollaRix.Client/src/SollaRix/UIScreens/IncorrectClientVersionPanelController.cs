/*
 * Shows an update prompt when the player identity scenario reports a wrong client version. Awake
 * hooks the update button and the scenario's IncorrectClientVersion event; the event stores the
 * supplied URL and activates uiObject, and a click on the update button opens that URL with
 * Application.OpenURL.
 */
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace SollaRix.UIScreens
{
    public class IncorrectClientVersionPanelController : MonoBehaviour
    {
        [SerializeField]
        private GameObject uiObject;
        [SerializeField]
        private UIButtonController updateButton;

        /// <summary>
        /// Replaced by the URL from the latest IncorrectClientVersion event; the button opens
        /// whatever value it holds at click time.
        /// </summary>
        private string updateURL = string.Empty;

        public void Awake()
        {
            if (uiObject == null)
            {
                Debug.LogError("uiObject is unspecified");
            }

            if (updateButton == null)
            {
                Debug.LogWarning("Update button is unspecified");
            }
            else
            {
                updateButton.Click += OnUpdateClick;
            }

            // If the scenario singleton does not exist when Awake runs, the panel never subscribes
            // and will not appear.
            var playerIdentityScenario = PlayerIdentityScenario.Instance;

            if (playerIdentityScenario != null)
            {
                playerIdentityScenario.IncorrectClientVersion += OnIncorrectClientVersion;
            }
            else
            {
                Debug.LogWarning("PlayerIdentityScenarion object doesn't exist");
            }
        }

        public void OnDestroy()
        {
            var playerIdentityScenario = PlayerIdentityScenario.Instance;

            if (playerIdentityScenario != null)
            {
                playerIdentityScenario.IncorrectClientVersion -= OnIncorrectClientVersion;
            }
        }

        private void OnIncorrectClientVersion(string url)
        {
            updateURL = url;

            if (uiObject != null)
            {
                uiObject.SetActive(true);
            }
        }

        private void OnUpdateClick(UIButtonController button)
        {
            Application.OpenURL(updateURL);
        }
    }
}
