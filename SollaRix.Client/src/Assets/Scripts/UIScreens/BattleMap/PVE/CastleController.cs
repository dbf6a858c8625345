/*
 * Drives one level marker on the PvE map as a small state machine over three ICastleState objects
 * (unvisited, current and visited), each bound to its own inspector controls. MapController calls
 * Initialize and then SetMapInfo. SetMapInfo picks the state from the level's stars and from the
 * map controller's shared CurrentLevelFound flag. Selection goes through the map controller's
 * Selected field, so selecting one castle deselects the one before it.
 */
using System;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Extensions;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Maps;
using UnityEngine;

namespace Assets.Scripts.UIScreens.BattleMap.PVE
{
    public class CastleController : MonoBehaviour
    {
        [SerializeField]
        private CastleVisitedStateControls _visitedStateControls;

        [SerializeField]
        private CastleUnvisitedStateControls _unvisitedStateControls;

        [SerializeField]
        private CastleCurrentStateControls _currentStateControls;

        public CastleControls Controls;

        /// <summary>
        /// The three states are created once per castle and reused each time the map is refilled.
        /// </summary>
        private readonly CastleCurrentState _current = new CastleCurrentState();
        private readonly CastleVisitedState _visited = new CastleVisitedState();
        private readonly CastleUnvisitedState _unvisited = new CastleUnvisitedState();
        private ICastleState _state;
        private MapController _mapManager;
        private MapGeneralInfoContainer _mapInfo;

        /// <summary>
        /// Relies on Initialize having set a state.
        /// </summary>
        private void OnDisable()
        {
            _state.Deselect();
        }

        public void Initialize(MapController mapManager)
        {
            _mapManager = mapManager;

            _current.Controls = _currentStateControls;
            _visited.Controls = _visitedStateControls;
            _unvisited.Controls = _unvisitedStateControls;

            // Every castle starts locked. On a repeated Initialize, SetState first disables the
            // visuals of the state it held.
            SetState(_unvisited);
        }

        public void Deselect()
        {
            _state.Deselect();
        }

        public void SetMapInfo(MapGeneralInfoContainer mapInfo)
        {
            _mapInfo = mapInfo;

            // Worked example for levels with stars 3, 1, 0, 0: the first two become visited, the
            // third becomes current because it is the first with no stars while the flag is still
            // false, and the fourth stays unvisited.
            if (mapInfo.StarsAmount > 0)
            {
                SetState(_visited);
            }
            else if (_mapManager.CurrentLevelFound == false)
            {
                _mapManager.CurrentLevelFound = true;
                SetState(_current);
            }

            Controls.LevelName.text = mapInfo.MapName;
            Controls.TopContentTable.Reposition();

            // The chosen state draws its own controls here; SetState only switches states and does
            // not initialize them.
            _state.Initialize(mapInfo);

            // Auto-selects the current level. Later castles see the flag set but Selected already
            // filled, so they skip this. When every level has stars the flag stays false and
            // nothing is selected.
            if (_mapManager.CurrentLevelFound && _mapManager.Selected == null)
            {
                Select();
            }
        }

        /// <summary>
        /// Hides the outgoing state's visuals before the switch.
        /// </summary>
        private void SetState(ICastleState state)
        {
            if (_state != null)
            {
                _state.Disable();
            }

            _state = state;
        }

        public void OnClick()
        {
            Select();
        }

        /// <summary>
        /// Opens the download screen for this level's map, as the attack button of the current
        /// and visited levels does; a locked level is not attacked.
        /// </summary>
        public void Attack()
        {
            if (_state != _unvisited)
            {
                GameUI.MapDownloadScreen.ShowScreenPve(_mapInfo.MapName);
            }
        }

        /// <summary>
        /// Does nothing if this castle is already selected. Otherwise it deselects the previous
        /// castle, records itself on the map, makes itself NGUI's selected object, shows its
        /// selected look and plays its tween forward.
        /// </summary>
        private void Select()
        {
            if (_mapManager.Selected != this)
            {
                if (_mapManager.Selected != null)
                {
                    _mapManager.Selected.Deselect();
                }

                _mapManager.Selected = this;
                UICamera.selectedObject = gameObject;
                _state.Select();
                GetComponent<UIPlayTween>().Play(true);
            }
        }

        /// <summary>
        /// Fills the map's shared labels from this level: Mana goes into the elixir label and Gold
        /// into the gold label.
        /// </summary>
        public void TweenPlayed()
        {
            _mapManager.Controls.AvailableElixir.text = _mapInfo.Mana.ToUIString();
            _mapManager.Controls.AvailableGold.text = _mapInfo.Gold.ToUIString();
        }
    }

    /// <summary>
    /// Inspector references shared by every state of a castle.
    /// </summary>
    [Serializable]
    public sealed class CastleControls
    {
        public UITable TopContentTable;
        public UILabel LevelName;
    }
}
