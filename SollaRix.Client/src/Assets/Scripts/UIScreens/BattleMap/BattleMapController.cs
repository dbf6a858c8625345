/*
 * Switches between the player's castle and the battle map screen. Opening hides the castle panel,
 * shows the map, fills the PvE map and hooks the close button; closing hides the map and unhooks
 * the button. Leaving from the player's own map returns at once, while leaving from another map
 * reloads the player's map behind a cloud transition.
 */
using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.UI;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap
{
    public class BattleMapController : MonoBehaviour
    {
        public BattleMapControls Controls;
        
        public void OpenScreeen()
        {
            GameUI.PlayerCastle.SetPanelActive(false);
            Controls.BattleMapScreen.gameObject.SetActive(true);
            Controls.PvEMapController.Initialize();
            // Each open adds this handler and each close removes it, so opens and closes must pair
            // or one click runs the handler more than once.
            Controls.CloseButton.Click += OnCloseButtonClick;
        }

        public void CloseScreen()
        {
            Controls.BattleMapScreen.gameObject.SetActive(false);
            Controls.CloseButton.Click -= OnCloseButtonClick;
        }

        private void OnCloseButtonClick(UIButtonController obj)
        {
            // On the player's own map nothing needs reloading, so the castle screen reopens
            // straight away.
            if (CityBuilderController.Instance.IsPlayerMap)
            {
                GameUI.PlayerCastle.OpenScreen();
                MusicManager.Play();
                CloseScreen();
            }
            else
            {
                GameUI.CloudsController.ShowClouds();

                // Assigned rather than added, and cleared at its start, so it runs once per cloud
                // cover. It closes this screen, hides the victory/defeat panel and reloads the
                // player map while the clouds hide the change.
                GameUI.CloudsController.CloudsShown = delegate
                {
                    GameUI.CloudsController.CloudsShown = null;

                    MusicManager.Play();
                    CloseScreen();
                    GameUI.PlayerCastle.OpenScreen();
                    GameUI.VictoryDefeatPanelController.gameObject.SetActive(false);
                    CityBuilderController.Instance.LoadPlayerMap();
                    GameUI.CloudsController.HideClouds(3);
                };
            }
        }
    }

    /// <summary>
    /// Inspector references used by BattleMapController.
    /// </summary>
    [Serializable]
    public sealed class BattleMapControls
    {
        public UIPanel BattleMapScreen;
        public UIControllers.MapController PvEMapController;
        public UIButtonController CloseButton;
    }
}
