/*
 * Shows the in-world selection for the map piece that ObjectsDragController reports, together with
 * rotate and remove buttons anchored to that piece. Start subscribes to the drag controller's drag
 * and selection events. A drag start selects the piece and lays out one flat quad per layout
 * marker, and a drag stop hides them. While a piece is selected, Update runs the _update delegate,
 * which tints the quads by conflict state and plays a move sound. The quads are pooled in
 * _selectionPrimitives and reused across selections, while the buttons route removal and rotation
 * through EditController.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Scripts;
using SollaRix.Services;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.UIScreens.Builder.Notifications;
using UnityEngine;
using System;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.TowerBuildings;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Analytics;

namespace SollaRix.Client.UIScreens.Builder
{
    public class TileUIController : MonoBehaviour
    {
        /// <summary>
        /// World height that every selection quad is pinned to each frame in OnUpdate, whatever the
        /// piece's own height.
        /// </summary>
        private const float YSelection = -0.1f;

        /// <summary>
        /// Set in Awake, so the last instance to wake is the one returned.
        /// </summary>
        public static TileUIController Instance { get; private set; }

        public UIButtonController RotateButtonController;
        public UIButtonController RemoveButtonController;
        private CityBuilder.TileComponent _selectedContainer;
        /// <summary>
        /// Grid position seen at the last frame, used to play the move sound once per change of
        /// position.
        /// </summary>
        private IntVector2 _previousPosition;

        [SerializeField]
        private UIGrid _grid;
        [SerializeField]
        private UIWidget _widget;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            if (RotateButtonController == null) {
                Debug.LogException(new MissingReferenceException("RotateButtonController"), gameObject);
            } else {
                RotateButtonController.Click += RotateButtonOnClick;
                RotateButtonController.Pressed += RotateButtonOnPressed;
            }

            // A missing remove button is only reported as an error outside the Loading screen.
            if (RemoveButtonController == null) {
                if (GameLogic.Instance.GameScreen != SollaRix.Services.Screen.Loading) {
                    Debug.LogException(new MissingReferenceException("RemoveButtonController"), gameObject);
                }
            } else {
                RemoveButtonController.Click += RemoveButtonOnClick;
                RemoveButtonController.Pressed += RemoveButtonOnPressed;
            }

            ObjectsDragController.Instance.DragStarted += OnDragStarted;
            ObjectsDragController.Instance.DragStopped += OnDragStopped;
            ObjectsDragController.Instance.SelectedContainerChanged += OnSelectionChanged;

            // Starts with every pooled quad hidden and _update set to the no-op.
            DisableSelection();
        }

        private void OnEnable()
        {
            // Restores the quads for a piece that stayed selected while this object was disabled.
            // In edit mode it then re-syncs with the drag controller's current selection.
            if (SelectedComponent != null) {
                EnableSelection();
            }

            if (!CityBuilderController.Instance.EditModeEnabled) {
                return;
            }

            var controller = ObjectsDragController.Instance;

            if (controller.SelectedComponent != null) {
                OnDragContainerChanged(controller, controller.SelectedComponent);
            }
        }

        private void OnDisable()
        {
            DisableSelection();
        }

        private void Update()
        {
            // EnableSelection and DisableSelection swap _update between OnUpdate and a no-op, and
            // it is only invoked while a component is selected.
            if (SelectedComponent == null) {
                return;
            }

            _update();
        }

        private void OnDestroy()
        {
            ObjectsDragController.Instance.DragStarted -= OnDragStarted;
            ObjectsDragController.Instance.DragStopped -= OnDragStopped;
            ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectionChanged;
        }

        public TileComponent SelectedComponent
        {
            get { return _selectedContainer; }
            // Setting the property also shows or hides the selection quads; assigning
            // _selectedContainer directly, as OnSelectionChanged does, skips that step.
            set {
                _selectedContainer = value;
                if (_selectedContainer != null) {
                    EnableSelection();
                } else {
                    DisableSelection();
                }
            }
        }

        private Action _update = () => { };

        public Color NormalColor = Color.gray;
        public Color IssuesColor = Color.red;

        /// <summary>
        /// The first pass drops entries whose GameObject was destroyed, advancing i only when
        /// nothing was removed so that the shifted element is checked too. The second pass tints
        /// the rest. Reading renderer.material gives each quad its own material instance.
        /// </summary>
        public void SetColor(Color c)
        {
            for (int i = 0; i < _selectionPrimitives.Count; )
            {
                var primitive = _selectionPrimitives[i];
                if (primitive == null)
                {
                    _selectionPrimitives.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
            for (var i = 0; i < _selectionPrimitives.Count; i++)
            {
                var primitive = _selectionPrimitives[i];
                if (primitive == null)
                {
                    continue;
                }

                primitive.GetComponent<MeshRenderer>().material.color = c;
            }
        }

        /// <summary>
        /// Runs every frame through _update while a selection is shown. It uses IssuesColor when
        /// EditController reports conflicts or issues for the piece, and NormalColor otherwise.
        /// </summary>
        private void OnUpdate()
        {
            Color clr;
            var ec = EditController.Instance;
            if (ec.HaveConflicts(SelectedComponent) || ec.HaveIssues(SelectedComponent)) {
                clr = IssuesColor;
            } else {
                clr = NormalColor;
            }
            SetColor(clr);
            // The quads are parented to the piece, so their world height is reset to YSelection on
            // every frame.
            for (int i = 0, count = _selectionPrimitives.Count; i < count; ++i)
            {
                var primitive = _selectionPrimitives[i];
                var position = primitive.transform.position;
                position.y = YSelection;
                primitive.transform.position = position;
            }
            // Movement is read from the drag controller's selection, and the sound plays once per
            // position change rather than every frame.
            var position2 = ObjectsDragController.Instance.SelectedComponent.Position;
            if (_previousPosition != position2)
            {
                _previousPosition = position2;
                MusicManager.PlayObjectMoveSound();
            }
        }

        /// <summary>
        /// Hides both buttons; they are only shown again on the next selection change.
        /// </summary>
        public void Deactivate()
        {
            if (RotateButtonController != null) {
                RotateButtonController.gameObject.SetActive(false);
            }
            if (RemoveButtonController != null) {
                RemoveButtonController.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Plays a select sound by tile type, anchors the button widget to the piece and shows the
        /// buttons the catalog allows. Pieces that EditController doesn't mark as new lose both
        /// buttons again, unless developer mode is on.
        /// </summary>
        private void OnSelectionChanged(ObjectsDragController dragController, TileComponent tileComponent)
        {
            if (tileComponent != null)
            {
                switch (tileComponent.TileType) {
                    case TileType.Trap:
                        MusicManager.PlayTrapSelectSound();
                        break;
                    case TileType.Tile:
                    case TileType.Building:
                        MusicManager.PlayBuildingSelectSound();
                        break;
                }


                var target = tileComponent.transform;
                // Developer mode has no catalog: every piece shows both buttons there.
                var developerMode = CityBuilderController.Instance.DeveloperModeEnabled;
                var catalogItem = developerMode ? null : ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.CatalogId);
                if (catalogItem == null && !developerMode) {
                    Debug.LogError("CatalogItem is null", gameObject);
                    return;
                }

                if (RotateButtonController != null) {
                    // In developer mode catalogItem is null, so the developerMode test must come
                    // first for the short-circuit to avoid reading IsRotatable.
                    if (developerMode || catalogItem.IsRotatable) {
                        RotateButtonController.gameObject.SetActive(true);
                    }
                } else {
                    Debug.LogError("RotateButtonController is null", gameObject);
                }

                if (RemoveButtonController != null) {
                    RemoveButtonController.gameObject.SetActive(true);
                } else if (GameLogic.Instance.GameScreen != SollaRix.Services.Screen.Loading) {
                    Debug.LogError("RemoveButtonController is null", gameObject);
                }

                // Anchoring all four sides to the piece's transform makes the button widget follow
                // the piece, and ResetAnchors applies the new targets.
                _grid.enabled = true;
                _widget.topAnchor.target = target;
                _widget.leftAnchor.target = target;
                _widget.bottomAnchor.target = target;
                _widget.rightAnchor.target = target;
                _widget.ResetAnchors();

                if (!EditController.Instance.IsNew(tileComponent) && !CityBuilderController.Instance.DeveloperModeEnabled) {
                    Deactivate();
                }
            }
            else {
                Deactivate();
            }

            // This assigns the field, not the property, so the selection quads are left untouched.
            _selectedContainer = tileComponent;
        }

        private void OnDragContainerChanged(ObjectsDragController dragController, TileComponent tileComponent)
        {
            // Ignored outside edit mode. A non-null piece becomes the selection, with quads tinted
            // by its current state and _previousPosition reset so no move sound plays at once. A
            // null piece hides this object and the quads.
            var builderController = CityBuilderController.Instance;
            if (!builderController.EditModeEnabled) {
                return;
            }

            var ec = EditController.Instance;
            var color = ec.HaveIssues(tileComponent) || ec.HaveConflicts(tileComponent) ? IssuesColor : NormalColor;

            if (tileComponent != null)
            {
                gameObject.SetActive(true);
                SelectedComponent = tileComponent;
                _previousPosition = tileComponent.Position;
                SetColor(color);
                EnableSelection();
            }
            else
            {
                // Unity's overloaded equality makes a destroyed component compare equal to null,
                // which guards against the event arriving after this object is destroyed.
                if (this == null || gameObject == null) {
                    return;
                }
                gameObject.SetActive(false);
                SelectedComponent = null;
                DisableSelection();
            }
        }

        private void OnDragStarted(ObjectsDragController dragController, TileComponent tileComponent)
        {
            OnDragContainerChanged(dragController, tileComponent);

            // With ShowGridOnlyOnDrag set, the grid lines renderer is visible only between drag
            // start and drag stop.
            if (GameConst.ShowGridOnlyOnDrag) {
                GridLinesMeshGenerator.Instance.renderer.enabled = true;
            }
        }

        private void OnDragStopped(ObjectsDragController dragController, TileComponent tileComponent)
        {
            // The drop sound reports the final state: a wrong-placement sound if EditController
            // finds conflicts or issues, otherwise a set sound chosen by tile type.
            if (tileComponent != null)
            {
                var controller = EditController.Instance;
                if (controller.HaveConflicts(tileComponent) || controller.HaveIssues(tileComponent))
                {
                    MusicManager.PlayObjectSetWrongSound();
                }
                else
                {
                    switch (tileComponent.TileType)
                    {
                        case TileType.Trap:
                            MusicManager.PlayTrapSetSound();
                            break;
                        case TileType.Tile:
                        case TileType.Building:
                            MusicManager.PlayBuidingSetSound();
                            break;
                    }
                }
            }
            DisableSelection();

            if (GameConst.ShowGridOnlyOnDrag) {
                GridLinesMeshGenerator.Instance.renderer.enabled = false;
            }
        }

        private void EnableSelection()
        {
            // Requires _selectedContainer to be set. Marker positions are taken for the current
            // rotation from origin zero and shifted by the layout offset. They are placed relative
            // to the piece's TileCollidersController child if it has one, otherwise relative to
            // the piece itself. For example, two markers give two active quads, and any further
            // pooled quads are hidden.
            _update = OnUpdate;
            var parent = _selectedContainer.transform;
            var collidersController = SelectedComponent.GetComponentInChildren<TileCollidersController>();
            if (collidersController != null) {
                parent = collidersController.transform;
            }
            var markerPositions = SelectedComponent.Layout.GetMarkerPositions(IntVector2.Zero, SelectedComponent.Rotation);
            var offset = SelectedComponent.Layout.GetOffset(SelectedComponent.Rotation);
            int count = 0;
            if (markerPositions.Length > 0)
            {
                count = markerPositions.Length;
                var scale = GameConst.SizeTileVector;
                scale.y = 0f;
                CreateSelectionPrimitives(count);
                for (int i = 0, imax = count; i < imax; ++i)
                {
                    var primitive = _selectionPrimitives[i];
                    var position = markerPositions[i];
                    primitive.transform.parent = parent as Transform;
                    primitive.transform.position = parent.position + GameMath.RealPosition(position - offset);
                }
            }
            else
            {
                // A layout without markers still gets one quad, placed at the parent's origin.
                count = 1;
                var primitive = CreateSelectionPrimitives(1)[0];
                primitive.transform.parent = parent as Transform;
                primitive.transform.localPosition = Vector3.zero;
            }
            for (int i = count, imax = _selectionPrimitives.Count; i < imax; i++)
            {
                _selectionPrimitives[i].SetActive(false);
            }
        }

        private void DisableSelection()
        {
            // Hides every quad and drops destroyed ones; stepping i back after RemoveAt keeps the
            // shifted element from being skipped.
            for (int i = 0; i < _selectionPrimitives.Count; i++)
            {
                var primitive = _selectionPrimitives[i];
                if (primitive != null)
                {
                    primitive.SetActive(false);
                }
                else
                {
                    _selectionPrimitives.RemoveAt(i);
                    --i;
                }
            }
            _update = () => {};
        }

        private readonly List<GameObject> _selectionPrimitives = new List<GameObject>();

        private List<GameObject> CreateSelectionPrimitives(int count)
        {
            // Keeps a pool of flat quads. Destroyed entries are dropped, new quads are created
            // only for the shortfall, and the first count are activated. With 4 pooled and count
            // 6, two are created; with count 2, quads 2 and 3 are deactivated. The whole list is
            // returned, so callers must index only below count.
            for (int i = 0; i < _selectionPrimitives.Count;)
            {
                if (_selectionPrimitives[i] == null)
                {
                    _selectionPrimitives.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
            if (_selectionPrimitives.Count < count)
            {
                for (int i = 0, imax = (count - _selectionPrimitives.Count); i < imax; i++)
                {
                    var primitive = GameObject.CreatePrimitive(PrimitiveType.Quad);
                    // Rotating 90° about X makes the quad horizontal, and it is sized to 1.2 tiles
                    // along X and Z.
                    primitive.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
                    primitive.transform.localScale = new Vector3 () {
						x = GameConst.SizeTile.X * 1.2f,
						y = GameConst.SizeTile.Z * 1.2f,
						z = 0f
					};
                    MeshRenderer meshRenderer = primitive.GetComponent<MeshRenderer>();
                    meshRenderer.material.color = NormalColor;
                    _selectionPrimitives.Add(primitive);
                }
            }
            for (int i = 0, imax = _selectionPrimitives.Count; i < imax; i++)
            {
                _selectionPrimitives[i].SetActive(i < count);
            }
            return _selectionPrimitives;
        }

        private void RemoveButtonOnClick(UIButtonController uiButtonController)
        {
            GameUI.OnUIActivated();

            if (_selectedContainer == null) {
                return;
            }

            _selectedContainer.transform.parent = null;

            var controller = EditController.Instance;
            // EditController is activated on the player map container on demand, so removal works
            // even when editing was not already active.
            if (!controller.Active) {
                controller.Activate(PlayerMapLoader.Instance.MapContainer);
            }
            controller.Delete(_selectedContainer);

            // Ends the drag and clears the drag controller's selection once the piece is deleted.
            ObjectsDragController.Instance.StopDrag();
            ObjectsDragController.Instance.SelectedComponent = null;
        }

        private void RemoveButtonOnPressed(UIButtonController uiButtonController, bool pressed)
        {
            if (pressed) {
                GameUI.OnUIActivated();
            }
        }

        private void RotateButtonOnClick(UIButtonController uiButtonController)
        {
            GameUI.OnUIActivated();

            if (_selectedContainer == null) {
                return;
            }

            // The previous rotation goes to EditController.Rotate along with the already rotated
            // piece. EnableSelection then rebuilds the quads for the new orientation.
            var from = SelectedComponent.Rotation;
            SelectedComponent.Rotate();

            var controller = EditController.Instance;
            if (!controller.Active) {
                controller.Activate(PlayerMapLoader.Instance.MapContainer);
            }
            controller.Rotate(SelectedComponent, from);
            EnableSelection();
        }

        private void RotateButtonOnPressed(UIButtonController uiButtonController, bool pressed)
        {
            if (pressed) {
                GameUI.OnUIActivated();
            }
        }

        private void UpgradeButtonOnClick(UIButtonController uiButtonController)
        {
            // Sends an upgrade request for the drag controller's selected piece, using the catalog
            // id of its type and its own id, then clears the selection.
            var selectedComponent = ObjectsDragController.Instance.SelectedComponent;
            NetworkLogic.Instance.Buildings.Upgrade(ReferenceDataScenario.Instance.GetCatalogId(selectedComponent.Type), selectedComponent.Id, false);
            ObjectsDragController.Instance.SelectedComponent = null;
        }
    }
}
