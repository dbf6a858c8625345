/*
 * Builds and runs the PvE level map. Initialize passes the map info from PveMapsScenario to
 * OnPveMapNamesAvailable. That method creates one castle per level from a template, reusing
 * existing castles, then initializes each one, totals the stars and hooks the container's change
 * event. On each change the castles are placed from a fixed position table scaled to the container
 * width, and the scroll view centres on the selected castle. Selected and CurrentLevelFound are
 * shared with the castles, which read and write them while they are set up and selected.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Scripts.UIScreens.BattleMap.PVE;
using SollaRix;
using SollaRix.Client;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Maps;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    public class MapController : MonoBehaviour
    {
        public MapControllerControls Controls;

        /// <summary>
        /// Written by CastleController.Select; cleared by OnDisable and OnClick.
        /// </summary>
        [NonSerialized]
        public CastleController Selected;

        /// <summary>
        /// Reset before each fill. The first castle with no stars sets it, and it becomes the
        /// current level.
        /// </summary>
        [NonSerialized]
        public bool CurrentLevelFound;

        /// <summary>
        /// The enemy castle card last tapped.
        /// </summary>
        [NonSerialized]
        public EnemyCastleController CurrentSelected;

        /// <summary>
        /// One slot per level in map order, allocated on the first fill.
        /// </summary>
        private CastleController[] _castleControllers;
        private int _levelsNumber;

        /// <summary>
        /// The x value is the reference width: the scale is the container width divided by 1024.
        /// </summary>
        private readonly Vector2 _mapSize = new Vector2(1024, 4613);
        private readonly Vector2 _mapOffset = new Vector2(0, 0);
        /// <summary>
        /// One local position per level in map order, before scaling. CalculateCastlePositions
        /// indexes this array by level, so there must be no more levels than its 30 entries.
        /// </summary>
        private readonly Vector2[] _castlePositions = 
        {
            new Vector2(-22, 1915),
            new Vector2(-231, 1740),
            new Vector2(-63, 1450),
            new Vector2(212, 1324),
            new Vector2(-288, 1330),
            new Vector2(-127, 1194),
            new Vector2(-277, 998),
            new Vector2(43, 1001),

            new Vector2(194, 815),
            new Vector2(-19, 685),
            new Vector2(-290, 584),
            new Vector2(-179, 341),
            new Vector2(26, 207),
            new Vector2(105, -12),
            new Vector2(-60, -172),
            new Vector2(209, -166),
            new Vector2(-102, -418),

            new Vector2(162, -365),
            new Vector2(251, -551),
            new Vector2(22, -583),
            new Vector2(-245, -741),
            new Vector2(-42, -924),
            new Vector2(-395, -949),
            new Vector2(-93, -1146),

            new Vector2(-327, -1266),
            new Vector2(-220, -1414),
            new Vector2(-8, -1552),
            new Vector2(193, -1822),
            new Vector2(-213, -1983),
            new Vector2(-216, -1713)
        };
        
        /// <summary>
        /// Each time the map is enabled it scrolls back to the selected castle, if there is one.
        /// </summary>
        private void OnEnable()
        {
            CenterOnSelected();
        }

        private void Start()
        {
            // The inner call is this class's parameterless StartCoroutine, which only builds the
            // iterator. Running it on GameLogic rather than on this behaviour keeps it going even
            // if this object is deactivated, since a coroutine started on a MonoBehaviour stops
            // when that object is deactivated.
            GameLogic.Instance.StartCoroutine(StartCoroutine());
        }

        private IEnumerator StartCoroutine()
        {
            var scrollView = Controls.ScrollView;
            // Selected is captured before the hide and restored after it, so a clear in the
            // meantime (OnDisable sets it to null) does not lose the selection.
            var selected = Selected;

            scrollView.gameObject.SetActive(false);

            // The scroll view stays hidden until the end of the frame, then is shown again and
            // reset to its start position.
            yield return new WaitForEndOfFrame();

            scrollView.gameObject.SetActive(true);
            scrollView.ResetPosition();
            Selected = selected;

            // Centring waits one more frame after the reset.
            yield return null;
            CenterOnSelected();
        }

        private void OnDisable()
        {
            Selected = null;
        }

        public void Initialize()
        {
            OnPveMapNamesAvailable(PveMapsScenario.Instance.PveMapsInfo);
        }

        /// <summary>
        /// Opens or closes the battle map screen this map is on.
        /// </summary>
        public void SetBattleMapActive(bool active)
        {
            if (active)
            {
                GameUI.BattleMapScreen.OpenScreeen();
            }
            else
            {
                GameUI.BattleMapScreen.CloseScreen();
            }
        }

        /// <summary>
        /// Attacks the selected level as its attack button does; with none selected nothing
        /// happens.
        /// </summary>
        public void AttackSelectedCastle()
        {
            if (Selected != null)
            {
                Selected.Attack();
            }
        }

        /// <summary>
        /// Returns null before the first fill, or when the index is past the last level; the index
        /// must not be negative.
        /// </summary>
        public GameObject GetCastleObjectByIndex(int index)
        {
            if (_castleControllers == null)
            {
                return null;
            }

            return _castleControllers.Count() > index ? _castleControllers[index].gameObject : null;
        }

        public void OnPveMapNamesAvailable(MapGeneralInfoContainer[] maps)
        {
            // The bypass flag sets three stars on every container passed in, so every level
            // becomes visited and none becomes current.
            if (GameConst.BypassBattleMapLeveling)
            {
                foreach (var map in maps)
                {
                    map.StarsAmount = 3;
                }
            }
            
            CurrentLevelFound = false;
            int totalStarsAmount = 0;

            _levelsNumber = maps.Length;

            // The array is sized only on the first call. Later calls reuse it, so they must not
            // bring more maps than the first call did.
            if (_castleControllers == null)
            {
                _castleControllers = new CastleController[_levelsNumber];
            }

            for (int i = 0; i < _levelsNumber; i++)
            {
                if (_castleControllers[i] == null)
                {
                    // Only empty slots get a new copy of the template. Parenting and placement
                    // happen later in CalculateCastlePositions.
                    _castleControllers[i] = Instantiate(Controls.CastleTemplate) as CastleController;
                }

                var castle = _castleControllers[i];
                    
                if (castle != null)
                {
                    castle.Initialize(this);
                    castle.SetMapInfo(maps[i]);
                }

                // Stars are counted even for a slot whose castle could not be created.
                totalStarsAmount += maps[i].StarsAmount;
            }

            // Shows the earned stars against three per level. Worked example: 10 levels with 17
            // stars gives 17, a slash and 30.
            Controls.TotalStarsAmount.text = totalStarsAmount.ToUIString() + "/" + (_levelsNumber * 3).ToUIString();
            // Assigned rather than added, so repeated fills leave a single handler.
            Controls.MapContainer.onChange = OnMapChanged;
        }

        /// <summary>
        /// Deselects the current castle and clears the selection, so no castle is selected.
        /// </summary>
        public void OnClick()
        {
            if (Selected != null)
            {
                Selected.Deselect();
            }

            Selected = null;
        }

        void OnMapChanged()
        {
            CalculateCastlePositions();
            CenterOnSelected();
        }

        void CenterOnSelected()
        {
            if (Selected != null)
            {
                CenterOnCastle(Selected.transform);
            }
        }

        /// <summary>
        /// Activates every created castle, parents it beside the template, scales it and places it
        /// from the position table.
        /// </summary>
        private void CalculateCastlePositions()
        {
            float scale = Controls.MapContainer.width / _mapSize.x;

            for (int i = 0; i < _levelsNumber; ++i)
            {
                if (_castleControllers[i] != null)
                {
                    var castle = _castleControllers[i].gameObject;

                    castle.SetActive(true);
                    castle.transform.parent = Controls.CastleTemplate.transform.parent;
                    castle.transform.localScale = new Vector3(scale, scale, scale);
                    // Worked example: a container 512 wide gives a scale of 0.5, so level 0 at
                    // (-22, 1915) is placed at (-11, 957.5).
                    castle.transform.localPosition = scale * (_castlePositions[i] + _mapOffset);
                    _castleControllers[i] = castle.GetComponent<CastleController>();
                }
            }
        }

        /// <summary>
        /// Scrolls so that the castle lands in the middle of the panel's view.
        /// </summary>
        private void CenterOnCastle(Transform castle)
        {
            var scrollView = Controls.ScrollView;
            var panel = scrollView.panel;
            var corners = panel.worldCorners;
            // The midpoint of corners 0 and 2 of the panel is the centre of the view. The castle
            // and the centre are then both moved into the panel's local space, and the difference
            // between them is the scroll needed.
            var viewCenter = (corners[2] + corners[0])*0.5f;
            var castlePosition = castle.transform.position;
            var panelLocalTransform = panel.cachedTransform;
            var localCastlePosition = panelLocalTransform.InverseTransformPoint(castlePosition);
            var localViewCenter = panelLocalTransform.InverseTransformPoint(viewCenter);
            var localDelta = localViewCenter - localCastlePosition;
            
            // Axes the view cannot scroll are not moved, and z is zeroed. Worked example: centre
            // (0, 0) and castle (100, -300) give a delta of (-100, 300); a view that scrolls only
            // vertically moves by (0, 300).
            if (!scrollView.canMoveHorizontally) localDelta.x = 0f;
            if (!scrollView.canMoveVertically) localDelta.y = 0f;
            
            localDelta.z = 0f;
            
            scrollView.MoveRelative(localDelta);
            // Clamps the result at once, so a castle near the map edge moves only as far as the
            // content allows.
            scrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Inspector references used by MapController.
    /// </summary>
    [Serializable]
    public sealed class MapControllerControls
    {
        public UIWidget MapContainer;
        public UIScrollView ScrollView;
        public CastleController CastleTemplate;
        public UILabel TotalStarsAmount;
        public UILabel AvailableGold;
        public UILabel AvailableElixir;
    }
}
