/*
 * Look of the level the player should play next. Selecting shows the active sprite and the attack
 * button and hooks its click, deselecting reverses that, and the attack opens the PvE download
 * screen for the map name stored by Initialize.
 */
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Maps;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    public class CastleCurrentState : ICastleState
    {
        public CastleCurrentStateControls Controls;

        private MapGeneralInfoContainer _mapInfo;

        public void Select()
        {
            Controls.Active.gameObject.SetActive(true);
            Controls.Inactive.gameObject.SetActive(false);
            Controls.AttackButton.gameObject.SetActive(true);
            // Selecting adds the click handler and deselecting removes it, so the two must pair or
            // a click opens the screen more than once.
            Controls.AttackButton.Click += OnAttackButtonClick;
        }

        public void Deselect()
        {
            Controls.Active.gameObject.SetActive(false);
            Controls.Inactive.gameObject.SetActive(true);
            Controls.AttackButton.gameObject.SetActive(false);
            Controls.AttackButton.Click -= OnAttackButtonClick;
        }

        public void Initialize(MapGeneralInfoContainer mapInfo)
        {
            _mapInfo = mapInfo;
            // Starts in the deselected look. The active sprite is set to 1.2 in x and y, so it
            // shows larger than normal when selected.
            Deselect();
            Controls.Active.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }

        /// <summary>
        /// Hides both sprites when the castle leaves this state; the attack button is left as
        /// Deselect set it.
        /// </summary>
        public void Disable()
        {
            Controls.Active.gameObject.SetActive(false);
            Controls.Inactive.gameObject.SetActive(false);
        }

        private void OnAttackButtonClick(UIButtonController obj)
        {
            GameUI.MapDownloadScreen.ShowScreenPve(_mapInfo.MapName);
        }
    }
}
