/*
 * Opens a Helpshift support conversation from a UI button and gives Helpshift the current player's
 * id and login. Awake installs the SDK and sends player info at once, or on the first player
 * update if no player exists yet. A click opens the conversation and turns off the application's
 * automatic restart, and the next resume from pause turns it back on. OnDestroy removes the
 * handlers that Awake added.
 */
using UnityEngine;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Scripts;
using SollaRix.Services.Containers.Credentials;

namespace SollaRix.Client.UI
{
    [RequireComponent(typeof(UIButtonController))]
    public sealed class HelpShiftButton : MonoBehaviour
    {
        UIButtonController controller;
        Helpshift.HelpshiftSdk help;

        /// <summary>
        /// Set only after a conversation opens, so only the resume that follows it turns automatic
        /// restart back on.
        /// </summary>
        bool _helpshiftShown;

        void Awake()
        {
            help = Helpshift.HelpshiftSdk.getInstance();
            
            if (help != null)
                help.install();
            
            if ( PlayerIdentityScenario.Instance.Player != null )
                SetPlayerInfo();
            else
                PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
            
            controller = GetComponent<UIButtonController>();
            if (controller != null)
                controller.Click += OnButtonClick;
        }
        
        void OnDestroy()
        {
            if (controller != null)
                controller.Click -= OnButtonClick;
            
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
        }

        void OnButtonClick (UIButtonController c)
        {
            // Does nothing if the SDK instance was null in Awake.
            if (c == controller && help != null)
            {
                help.showConversation();
                _helpshiftShown = true;
                ApplicationController.Instance.AutomaticRestartEnabled = false;
            }
        }

        void OnApplicationPause(bool paused)
        {
            if (!paused && _helpshiftShown)
            {
                ApplicationController.Instance.AutomaticRestartEnabled = true;
                _helpshiftShown = false;
            }
        }

        void SetPlayerInfo ()
        {
            if (help != null && PlayerIdentityScenario.Instance.Player != null)
            {
                help.setUserIdentifier(PlayerIdentityScenario.Instance.Player.Id.ToString());
                help.setNameAndEmail(PlayerIdentityScenario.Instance.Player.Login, null);
            }
        }
        
        void OnPlayerUpdate (PlayerContainer container)
        {
            SetPlayerInfo ();
            
            // Unsubscribes after the first update, so later updates never send player info again.
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
        }
    }
}
