/*
 * Shows a nickname entry panel when the player identity scenario raises a nickname request, and
 * hides it when a request starts. Init must run first: it hides the panel and hooks the Done
 * button and both scenario events. Each time the component is enabled, the input is cleared and a
 * RelayActivity keeps the Done button enabled only while the typed length lies within the
 * configured bounds. Pressing Done hands the nickname to the scenario, hides the panel and unhooks
 * every handler, so the screen stops reacting to later requests.
 */
using SollaRix.Client;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace Assets.Scripts.UIScreens
{
    public sealed class RegistrationScreen : MonoBehaviour
    {
        /// <summary>
        /// Inspector-assigned widgets and length bounds; the same object is handed to the
        /// RelayActivity as its state.
        /// </summary>
        [System.Serializable]
        public sealed class RegistrationControls
        {
            public GameObject Panel;
            public UILabel NicknameLabel;
            public UIInput NicknameInput;
            public UIButtonController DoneButton;
            /// <summary>
            /// MinNicknameLength and MaxNicknameLength are inclusive bounds for the Done button
            /// check, and MaxNicknameLength also becomes the input's character limit in OnEnable.
            /// </summary>
            public int MinNicknameLength = 3;
            public int MaxNicknameLength = 15;
        }

        public RegistrationControls Controls;

        /// <summary>
        /// Set in OnEnable only when both the input and the Done button exist, and stopped in
        /// DoneButtonOnClick.
        /// </summary>
        private IGameLogicActivity _activity;

        public void Init()
        {
            Controls.Panel.SetActive(false);
            Controls.DoneButton.Click += DoneButtonOnClick;
            PlayerIdentityScenario.Instance.PlayerNicknameRequest += OnPlayerNicknameRequest;
            PlayerIdentityScenario.Instance.PlayerNicknameRequestStarted += OnPlayerNicknameRequestStarted;
        }

        void OnDestroy()
        {
            PlayerIdentityScenario.Instance.PlayerNicknameRequest -= OnPlayerNicknameRequest;
            PlayerIdentityScenario.Instance.PlayerNicknameRequestStarted -= OnPlayerNicknameRequestStarted;
        }

        void OnPlayerNicknameRequestStarted()
        {
            if(Controls.Panel != null)
            {
                Controls.Panel.SetActive(false);
            }
            else
            {
                Debug.LogError("Controls.Panel reference missing!", this);
            }
        }

        void OnPlayerNicknameRequest()
        {
            if (Controls.Panel != null)
            {
                Controls.Panel.SetActive(true);
            }
            else
            {
                Debug.LogError("Controls.Panel reference missing!", this);
            }
        }

        /// <summary>
        /// Unity calls this on enable, so every re-enable wipes any text typed earlier and starts a
        /// new activity.
        /// </summary>
        void OnEnable()
        {
            if(Controls.NicknameInput != null)
            {
                UIInput input = Controls.NicknameInput;
                input.value = string.Empty;
                input.isSelected = true;
                input.validation = UIInput.Validation.Username;
                input.characterLimit = Controls.MaxNicknameLength;

                if (Controls.DoneButton != null)
                {
                    _activity = new RelayActivity<RegistrationControls>(Controls) { Update = OnControlUserInputActivityUpdate };
                    _activity.StartExecution();
                }
            }
        }

        /// <summary>
        /// Inclusive range check: with the defaults 3 and 15, "ab" (length 2) leaves Done disabled,
        /// while "abc" (length 3) up to a 15-character name enables it.
        /// </summary>
        void OnControlUserInputActivityUpdate(RegistrationControls controls)
        {
            if (controls != null && controls.NicknameInput != null && controls.DoneButton != null)
            {
                int min = controls.MinNicknameLength;
                int max = controls.MaxNicknameLength;
                int length = controls.NicknameInput.text.Length;

                controls.DoneButton.Enabled = (min <= length) && (length <= max);
            }
        }

        void DoneButtonOnClick(UIButtonController uiButtonController)
        {
            // Sends the value of NicknameInput.
            PlayerIdentityScenario.Instance.PlayerRegistrationFinished(Controls.NicknameInput.value);
            Controls.Panel.SetActive(false);
            PlayerIdentityScenario.Instance.PlayerNicknameRequest -= OnPlayerNicknameRequest;
            PlayerIdentityScenario.Instance.PlayerNicknameRequestStarted -= OnPlayerNicknameRequestStarted;
            Controls.DoneButton.Click -= DoneButtonOnClick;
            // StopExecution is an extension that does nothing when _activity is null, which
            // happens when OnEnable saw no input or no Done button.
            _activity.StopExecution();
        }
    }
}
