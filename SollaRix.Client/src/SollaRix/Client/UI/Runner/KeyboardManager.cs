/*
 * Maps keyboard keys to the active character input policy during a raid. The singleton is created
 * on demand as a component on GameUI's object and forgotten when it is destroyed. Each Update runs
 * whatever delegate is stored in _update. That is an empty delegate by default and after
 * CloseScreenRaid, and RaidUpdate between OpenScreenRaid and CloseScreenRaid.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using static SollaRix.Client.UI.GameUI;

using UnityEngine;

namespace SollaRix.Client.UI.Runner
{
    public sealed class KeyboardManager : MonoBehaviour
    {
        //-------------------------------------------------------------------------------------------------------------------------------------
        private static KeyboardManager _instance;

        public static KeyboardManager Instance
        {
            get
            {
                // The first access adds the component, so reading Instance has the side effect of
                // attaching it to GameUI's game object.
                return _instance ?? (_instance = GameUI.Instance.gameObject.AddComponent<KeyboardManager>());
            }
        }
        //-------------------------------------------------------------------------------------------------------------------------------------
        private System.Action _update = delegate { };
        //-------------------------------------------------------------------------------------------------------------------------------------
        public void OpenScreenRaid()
        {
            _update = RaidUpdate;
        }

        public void CloseScreenRaid()
        {
            _update = delegate {};
        }
        //-------------------------------------------------------------------------------------------------------------------------------------
        private void Update()
        {
            // The stored delegate starts out empty rather than null, so this call needs no null
            // check.
            _update();
        }
        //-------------------------------------------------------------------------------------------------------------------------------------
        private void OnDestroy()
        {
            // Clears the static reference so the next Instance access adds a fresh component.
            _instance = null;
        }
        //-------------------------------------------------------------------------------------------------------------------------------------


        //-------------------------------------------------------------------------------------------------------------------------------------
        private void RaidUpdate()
        {
            IInputHandlingPolicy inputHandler = CharacterManager.Instance.ActiveInputHandlingPolicy;
            RaidCommandsMarshall commandsMarshall = RaidController.Instance.RaidCommandsMarshall;

            // Without a policy, all keys for this frame are dropped and an error is logged on each
            // frame the policy stays null.
            if(inputHandler == null)
            {
                Debug.LogError("CharacterManager.Instance.ActiveInputHandlingPolicy is null", gameObject);
                return;
            }

            // Space reports both press and release, while the arrows and Keypad0 act only on
            // release. Each check is separate, so several keys in one frame all reach the policy.
            if(Input.GetKeyDown(KeyCode.Space))
            {
                inputHandler.OnStandDown(commandsMarshall);
            }
            if(Input.GetKeyUp(KeyCode.Space))
            {
                inputHandler.OnStandUp(commandsMarshall);
            }
            
            if(Input.GetKeyUp(KeyCode.UpArrow))
            {
                inputHandler.OnSwipeUp(commandsMarshall);
            }

            if(Input.GetKeyUp(KeyCode.DownArrow))
            {
                inputHandler.OnSwipeDown(commandsMarshall);
            }

            if(Input.GetKeyUp(KeyCode.LeftArrow))
            {
                inputHandler.OnSwipeLeft(commandsMarshall);
            }

            if(Input.GetKeyUp(KeyCode.RightArrow))
            {
                inputHandler.OnSwipeRight(commandsMarshall);
            }

            if(Input.GetKeyUp(KeyCode.Keypad0))
            {
                inputHandler.OnDebuggingHalt(commandsMarshall);
            }
        }
    }
}
