/*
 * Runs the city edit mode as one shared instance. It records the change made to each component
 * while editing, revalidates the tile components on the map after changes, and keeps lists of
 * components with placement issues and with conflicts. Edits enter through New, Delete, Move and
 * Rotate. Each records the component's action in _revertActions, updates the map cells, runs the
 * validator for the component's type and, where allowed, its corrector, then rebuilds alley data
 * and revalidates the map. Deactivate either reverts the recorded actions or hands them to
 * listeners. Activate must set the map before the edit calls, which dereference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementCorrection;
using SollaRix.Client.CityBuilder.Controllers.Edit.PlacementRulesValidation;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.Controllers
{
    public sealed partial class EditController
    {
        /// <summary>
        /// Holds the ids of deleted components; New hands these out again before it makes any new
        /// id.
        /// </summary>
        private readonly Queue<UInt16> _unusedIdQueue = new Queue<UInt16>();

        public bool Active { get; private set; }

        public event Action<EditController, MapContainer> Activated;
        public event Action<EditController, Boolean> Deactivated;
        /// <summary>
        /// Starts with an empty handler, so Deactivate can call it without a null check.
        /// </summary>
        public event Action EndEditing = () => { };

        private readonly List<TileComponent> _issues = new List<TileComponent>();
        private readonly List<TileComponent> _conflicts = new List<TileComponent>();
        /// <summary>
        /// Holds one action per component. Move and Rotate add an entry only when none exists, so a
        /// moved component keeps the position and rotation it had before its first change this
        /// session.
        /// </summary>
        private readonly Dictionary<TileComponent, EditActionBase> _revertActions = new Dictionary<TileComponent, EditActionBase>();

        private MapContainer _mapContainer;
        /// <summary>
        /// Captured by SaveDragStartPosition and read back by RevertMoveConflict.
        /// </summary>
        private Vector3 _safePosition;
        private Structure _safeTile;
        /// <summary>
        /// Set to RevertNewConflict by New or to RevertMoveConflict by SaveDragStartPosition;
        /// RevertConflictedContainer calls whichever was set last.
        /// </summary>
        private Action<TileComponent> _revertConflictAction;
        /// <summary>
        /// Counter that New adds to a component's id when no recycled id is queued.
        /// </summary>
        private UInt16 _addOnId;

        public event Action<EditActionBase> ProcessEditAction;
        public event Action<Boolean> ValidateChanges;
        public event Action FreeBuilder;

        #region init

        private EditController()
        {
            // Validators and correctors are looked up by (int)TileType, so the entry at index i
            // serves the TileType whose value is i.
            _validators = new PlacementRulesValidatorBase[]
            {
                new TilePlacementRulesValidator(),
                new TrapPlacementRulesValidator(),
                new BuildingPlacementRulesValidator()
            };

            _correctors = new PlacementCorrectorBase[]
            {
                new TilePlacementCorrector(),
                new TrapPlacementCorrector(),
                new BuildingsPlacementCorrector()
            };
        }

        public static readonly EditController Instance = new EditController();

        #endregion
        #region interface

        public Boolean ChangesValid
        {
            get
            {
                // With no map set, the alley check is skipped and only the two lists decide.
                return _issues.Count <= 0 &&
                       _conflicts.Count <= 0 &&
                       (_mapContainer == null || _mapContainer.AllAlleysConnectedToStart());
            }
        }

        public IEnumerable<TileComponent> Issues { get { return _issues; } }

        public IEnumerable<TileComponent> Conflicts { get { return _conflicts; } }

        public IEnumerable<EditActionBase> EditActions { get { return _revertActions.Values; } }

        public TileComponent GetFirstIssueTile()
        {
            return _issues.FirstOrDefault();
        }

        #endregion
        #region обработка состояний объекта

        /// <summary>
        /// Конфликтующий компонент. Учитывается только один.
        /// </summary>
        internal TileComponent ConflictedComponent { get; private set; }

        /// <summary>
        /// Создание на карте в конфликтном состоянии.
        /// </summary>
        internal Boolean NewObjectConflict { get; private set; }

        /// <summary>
        /// Карта.
        /// </summary>
        internal MapContainer MapContainer { get { return _mapContainer; } }

        /// <summary>
        /// Нет проблем.
        /// </summary>
        public Boolean NoProblems(TileComponent tileComponent)
        {
            return !(HaveIssues(tileComponent) || HaveConflicts(tileComponent));
        }

        /// <summary>
        /// Есть проблемы.
        /// </summary>
        public Boolean HaveIssues(TileComponent component)
        {
            for (int i = 0, count = _issues.Count; i < count; i++)
            {
                TileComponent comp = _issues[i];
                if (comp == component)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Есть конфликты.
        /// </summary>
        public Boolean HaveConflicts(TileComponent component)
        {
            for (int i = 0, count = _conflicts.Count; i < count; i++)
            {
                TileComponent comp = _conflicts[i];
                if (comp == component)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region меню пользователя

        /// <summary>
        /// Активировать.
        /// </summary>
        public void Activate(MapContainer map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }
            _mapContainer = map;
            _issues.Clear();
            _conflicts.Clear();
            _revertActions.Clear();

            Active = true;

            // Validation runs before Activated fires, so listeners already see the first issue and
            // conflict lists and have received ValidateChanges.
            ValidateAll();

            Activated.SafeInvoke(this, map);

            // Unless ShowGridOnlyOnDrag is set, the grid lines are shown for the whole session;
            // Deactivate hides them.
            if (!GameConst.ShowGridOnlyOnDrag)
            {
                GridLinesMeshGenerator.Instance.renderer.enabled = true;
            }
        }

        /// <summary>
        /// Ends editing. With revert every tracked action is undone; without it each action is
        /// handed to ProcessEditAction before Deactivated is raised, so listeners can apply them.
        /// Does nothing while not active.
        /// </summary>
        public void Deactivate(Boolean revert)
        {
            if (!Active)
            {
                return;
            }

            // A copy is walked, since reverting changes the tracked actions.
            foreach (EditActionBase action in _revertActions.Values.ToArray())
            {
                if (revert)
                {
                    RevertAction(action);
                }
                else
                {
                    ProcessEditAction.SafeInvoke(action);
                }
            }

            // Reverting a move records the move back, so the actions are dropped only now.
            _revertActions.Clear();
            _issues.Clear();
            _conflicts.Clear();
            ConflictedComponent = null;
            _revertConflictAction = null;

            Active = false;

            GridLinesMeshGenerator.Instance.renderer.enabled = false;

            EndEditing();
            Deactivated.SafeInvoke(this, revert);
        }

        /// <summary>
        /// Создание.
        /// </summary>
        public void New(TileComponent component)
        {
            // With an empty queue and _addOnId at 3, a component that arrives with Id 10 gets 13,
            // and the counter becomes 4.
            if (_unusedIdQueue.Count < 1)
            {
                component.Id += _addOnId;
                _addOnId++;
            }
            else
            {
                component.Id = _unusedIdQueue.Dequeue();
            }
            // The indexer overwrites any action already tracked for this component.
            _revertActions[component] = new NewObject {EditController = this, TileComponent = component};

            // The new object counts as the conflicted component until it is placed, so
            // RevertConflictedContainer removes it through RevertNewConflict.
            NewObjectConflict = true;
            _revertConflictAction = RevertNewConflict;
            ConflictedComponent = component;

            // correctPosition is true only on this call, so only new objects can be moved to
            // another cell by a corrector's CorrectPosition.
            Add(component, component.Position, true);
            MapContainer.BuildAlleyGraph();
        }

        /// <summary>
        /// Удаление.
        /// </summary>
        public void Delete(TileComponent component)
        {
            // The id is queued at once, so the next New can reuse it.
            _unusedIdQueue.Enqueue(component.Id);
            EditActionBase action;
            // A tracked action is taken out of tracking before it is reverted. An untracked
            // component is wrapped in a NewObject action and reverted the same way.
            if (_revertActions.TryGetValue(component, out action))
            {
                _revertActions.Remove(component);
            }
            else
            {
                action = new NewObject {EditController = this, TileComponent = component};
            }
            action.Revert();
        }

        internal void DeleteNew(TileComponent component)
        {
            Remove(component, component.Position, component.Rotation);
            MapContainer.BuildAlleyGraph();
        }

        /// <summary>
        /// Перенос.
        /// </summary>
        public void Move(TileComponent component, IntVector2 from, IntVector2 to)
        {
            // If either end is outside the map, an error is logged and both the map and the
            // tracking stay unchanged.
            if (!_mapContainer.ContainsCell(from))
            {
                Debug.LogError("Map have no cell " + from);
                return;
            }
            if (!_mapContainer.ContainsCell(to))
            {
                Debug.LogError("Map have no cell " + to);
                return;
            }

            // The recorded origin is from, together with the rotation at the time of this first
            // change.
            if (!_revertActions.ContainsKey(component))
            {
                _revertActions[component] = new MoveObject
                                            {
                                                OriginPosition = from,
                                                OriginRotation = component.Rotation,
                                                TileComponent = component,
                                                EditController = this
                                            };
            }
            _mapContainer.Cell(from).Remove(component);
            _mapContainer.Cell(to).Add(component);

            PlacementRulesValidatorBase validator = GetValidator(component);

            if (validator != null)
            {
                PlacementRulesValidationResult validationResult = validator.Validate(component, true);
                // Only an Issue gets a correction, and only of rotation, so the cell the user
                // chose is kept. A Conflict is left for the user to resolve.
                if (validationResult == PlacementRulesValidationResult.Issue)
                {
                    PlacementCorrectorBase corrector = GetCorrector(component);
                    if (corrector != null)
                    {
                        // Alley edges are rebuilt before the rotation search runs its validations.
                        MapContainer.BuildAlleyEdges();
                        byte originalRotation = component.Rotation;
                        PlacementCorrectionResult<byte> correctionResult = corrector.CorrectRotation(component, validator);
                        if (correctionResult)
                        {
                            validationResult = PlacementRulesValidationResult.Success;
                            ClearPlacementIssues(component);
                        }
                        else
                        {
                            // Only the field is restored here; SyncRotation then runs with the
                            // restored value.
                            component.Rotation = originalRotation;
                        }
                        component.SyncRotation();
                    }
                }
                ApplyPlacementResult(validationResult, component);
            }
            // ValidateAll then rechecks every component on the map, not only the moved one.
            MapContainer.BuildAlleyGraph();
            ValidateAll();
        }

        /// <summary>
        /// Вращение.
        /// </summary>
        public void Rotate(TileComponent component, byte from)
        {
            // The recorded origin rotation is from, the rotation before this turn.
            if (!_revertActions.ContainsKey(component))
            {
                _revertActions[component] = new MoveObject
                                            {
                                                EditController = this,
                                                TileComponent = component,
                                                OriginPosition = component.Position,
                                                OriginRotation = from
                                            };
            }
            IntVector2 pos = component.Position;
            byte rot = component.Rotation;

            // The old rotation is set back for the cell removal, then the new rotation and the
            // position are written back before adding, as the corrector's Rotate does.
            component.Rotation = from;
            Remove(component, pos, from);
            component.Rotation = rot;
            component.Position = pos;
            // Add is called without correctPosition, so a rotation never moves the component to
            // another cell.
            Add(component, pos);

            component.SyncPositionAndRotation();

            PlacementRulesValidatorBase validator = GetValidator(component);
            if (validator != null)
            {
                PlacementRulesValidationResult validationResult = validator.Validate(component, true);
                ApplyPlacementResult(validationResult, component);
                // A rotation that causes a conflict picks the component up again, so the user must
                // place it.
                if (validationResult == PlacementRulesValidationResult.Conflict)
                {
                    ObjectsDragController.PickUp(component);
                }
            }

            MapContainer.BuildAlleyGraph();
            ValidateAll();
        }

        #endregion
        #region вспомогательные методы

        /// <summary>
        /// Сохранение безопасной позиции перед перетягиванием объекта.
        /// </summary>
        public void SaveDragStartPosition(TileComponent component)
        {
            NewObjectConflict = false;
            _revertConflictAction = RevertMoveConflict;
            ConflictedComponent = component;
            // Both values are kept: the world position restores the transform, and the Structure
            // supplies the map position and rotation.
            _safePosition = component.transform.position;
            _safeTile = component.Structure;
        }

        /// <summary>
        /// Применить изменения.
        /// </summary>
        public void TryApplyChanges()
        {
            // Editing stays open while any NewObject action is tracked, so only a valid session
            // with no new objects pending ends with Deactivate(false).
            if (!ChangesValid) return;

            Boolean exit = true;
            foreach (KeyValuePair<TileComponent, EditActionBase> kv in _revertActions)
            {
                if (kv.Value is NewObject)
                {
                    exit = false;
                    break;
                }
            }

            if (exit)
            {
                Deactivate(false);
            }
        }

        /// <summary>
        /// Вернуть перекрытие.
        /// </summary>
        public void RevertConflictedContainer()
        {
            if (ConflictedComponent != null)
            {
                _revertConflictAction.SafeInvoke(ConflictedComponent);
            }
        }

        /// <summary>
        /// Отмена.
        /// </summary>
        public void RevertAction(EditActionBase action)
        {
            // Actions are matched by their component. An action whose component is no longer
            // tracked is ignored, and the entry is removed before Revert runs.
            if (!_revertActions.ContainsKey(action.TileComponent))
            {
                return;
            }
            _revertActions.Remove(action.TileComponent);
            action.Revert();

            ValidateAll();
            MapContainer.BuildAlleyGraph();
        }

        /// <summary>
        /// Есть новые постройки?
        /// </summary>
        public Boolean AnyNewObjects()
        {
            foreach (EditActionBase a in _revertActions.Values)
            {
                if (a is NewObject) return true;
            }
            return false;
        }

        /// <summary>
        /// Новый?
        /// </summary>
        public Boolean IsNew(TileComponent tileComponent)
        {
            foreach (EditActionBase a in _revertActions.Values)
            {
                if (a.TileComponent == tileComponent && a is NewObject) return true;
            }
            return false;
        }

        /// <summary>
        /// Перемещён?
        /// </summary>
        public Boolean IsMoved(TileComponent tileComponent)
        {
            foreach (KeyValuePair<TileComponent, EditActionBase> kv in _revertActions)
            {
                // Returns on the first key match: true for a MoveObject and false for any other
                // action, such as a NewObject.
                if (kv.Key == tileComponent) return kv.Value is MoveObject;
            }
            return false;
        }

        /// <summary>
        /// Очистка.
        /// </summary>
        public void Clear()
        {
            // Active and ConflictedComponent are left as they are.
            _mapContainer = null;
            _revertActions.Clear();
            _revertConflictAction = null;
            _issues.Clear();
            _conflicts.Clear();
        }

        #endregion
        #region работа с картой, корректировщиками и проверкой объектов

        /// <summary>
        /// Добавление.
        /// </summary>
        private void Add(TileComponent component, IntVector2 to, Boolean correctPosition = false)
        {
            if (!_mapContainer.ContainsCell(to))
            {
                Debug.LogError("Map have no cell " + to);
                return;
            }

            MapCell cell = _mapContainer.Cell(to);
            // The containment check keeps the component from being added to the same cell twice.
            if (!cell.Contains(component))
            {
                _mapContainer.Cell(to).Add(component);
            }

            PlacementRulesValidatorBase validator = GetValidator(component);
            if (validator != null)
            {
                PlacementRulesValidationResult validationResult = validator.Validate(component, true);
                // Correction runs only when New asked for it (correctPosition) and the result is
                // not Success, whether that is an Issue or a Conflict.
                if (validationResult != PlacementRulesValidationResult.Success && correctPosition)
                {
                    IntVector2 originPosition = component.Position;
                    byte originRotation = component.Rotation;
                    PlacementCorrectorBase corrector = GetCorrector(component);
                    if (corrector != null)
                    {
                        PlacementCorrectionResult<IntVector2> correctionResult = corrector.CorrectPosition(component, validator);
                        if (correctionResult)
                        {
                            validationResult = PlacementRulesValidationResult.Success;
                        }
                        // A failed correction moves the component between cells back to the
                        // position and rotation it had before CorrectPosition ran.
                        if (validationResult != PlacementRulesValidationResult.Success)
                        {
                            MapContainer.Cell(component.Position).Remove(component);
                            component.Position = originPosition;
                            component.Rotation = originRotation;
                            MapContainer.Cell(component.Position).Add(component);
                        }
                        else
                        {
                            // On success the alley graph is refreshed for the relocated component.
                            MapContainer.RefreshAlleyGraph(component);
                        }
                        component.SyncPositionAndRotation();
                    }
                }
                ApplyPlacementResult(validationResult, component);
            }
            MapContainer.BuildAlleyEdges();
            ValidateAll();
        }

        /// <summary>
        /// Удаление.
        /// </summary>
        private void Remove(TileComponent component, IntVector2 from, byte rotation)
        {
            if (!_mapContainer.ContainsCell(from))
            {
                Debug.LogError("Map have no cell " + from);
                return;
            }
            // The rotation is passed explicitly so callers such as Rotate can remove the component
            // as it was stored before the turn.
            _mapContainer.Cell(from).Remove(component, rotation);
            // Clearing also puts the component down.
            ClearPlacementIssues(component);

            MapContainer.BuildAlleyEdges();
            ValidateAll();
        }

        private void RevertMoveConflict(TileComponent component)
        {
            // The conflicting cell and rotation are read before the fields are overwritten,
            // because Move and Rotate below need them as their from values.
            IntVector2 conflictPosition = ConflictedComponent.Position;
            byte conflictRotation = ConflictedComponent.Rotation;
            ConflictedComponent.Position = _safeTile.Position;
            ConflictedComponent.Rotation = _safeTile.Rotation;

            Transform compTransform = ConflictedComponent.transform;
            compTransform.position = _safePosition;

            BoxCollider boxCollider = ConflictedComponent.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                Vector3 center = boxCollider.center;
                center.y = 0;
                boxCollider.center = center;
            }

            Move(ConflictedComponent, conflictPosition, _safeTile.Position);
            Rotate(ConflictedComponent, conflictRotation);
            ObjectsDragController.PutDown(ConflictedComponent);
            // With the component back in place, TryApplyChanges can end editing if the map is now
            // valid and no new objects remain.
            TryApplyChanges();
        }

        private void RevertNewConflict(TileComponent component)
        {
            // Outside developer mode, the object is handed back to ObjectsSequenceManager before
            // its creation is undone.
            if (!CityBuilderController.Instance.DeveloperModeEnabled)
            {
                ObjectsSequenceManager.Instance.ReturnObject(component);
            }
            // The indexer throws KeyNotFoundException when the component has no tracked action.
            EditActionBase action = _revertActions[component];
            _revertActions.Remove(component);
            action.Revert();
            FreeBuilder.SafeInvoke();
            TryApplyChanges();

            _mapContainer.BuildAlleyGraph();
        }

        #endregion

        #region PlacementValidation

        private readonly PlacementRulesValidatorBase[] _validators;
        private readonly PlacementCorrectorBase[] _correctors;

        private PlacementRulesValidatorBase GetValidator(TileComponent component)
        {
            return GetValidator(component.TileType);
        }

        private PlacementCorrectorBase GetCorrector(TileComponent component)
        {
            return GetCorrector(component.TileType);
        }

        private PlacementRulesValidatorBase GetValidator(TileType tileType)
        {
            int type = (int)tileType;
            // A TileType with no entry gets null, and callers then skip validation or correction
            // for it.
            if (type < 0 || type >= _validators.Length)
            {
                return null;
            }
            return _validators[(int)tileType];
        }

        private PlacementCorrectorBase GetCorrector(TileType tileType)
        {
            int type = (int)tileType;
            if (type < 0 || type >= _correctors.Length)
            {
                return null;
            }
            return _correctors[(int)tileType];
        }

        private void ValidateAll()
        {
            // Every component is rechecked and its list entries updated, then listeners receive
            // the overall ChangesValid value.
            foreach (TileComponent tileComponent in _mapContainer.TileComponents)
            {
                PlacementRulesValidatorBase validator = GetValidator(tileComponent);
                if (validator != null)
                {
                    PlacementRulesValidationResult placementResult = validator.Validate(tileComponent, true);
                    ApplyPlacementResult(placementResult, tileComponent);
                }
            }
            ValidateChanges.SafeInvoke(ChangesValid);
        }

        private void ApplyPlacementResult(PlacementRulesValidationResult result, TileComponent tileComponent)
        {
            // Prior issue and conflict entries are cleared first, so a component is only ever in
            // one of the two lists. A conflicting component is not put down again.
            if (result == PlacementRulesValidationResult.Conflict)
            {
                _issues.Remove(tileComponent);
            }
            else
            {
                ClearPlacementIssues(tileComponent);
            }
            switch (result)
            {
                case PlacementRulesValidationResult.Success:
                    break;
                case PlacementRulesValidationResult.Issue:
                    AddPlacementIssue(tileComponent);
                    break;
                case PlacementRulesValidationResult.Conflict:
                    AddPlacementConflict(tileComponent);
                    break;
                default:
                    // An unexpected value is only logged, so the component ends up in neither
                    // list.
                    Debug.LogError("Unhandled PlacementRulesValidationResult." + result);
                    break;
            }
        }

        private void AddPlacementIssue(TileComponent component)
        {
            // Duplicates are ignored, so each component appears at most once in each list.
            if (_issues.Contains(component))
            {
                return;
            }
            _issues.Add(component);
        }

        private void AddPlacementConflict(TileComponent component)
        {
            if (_conflicts.Contains(component))
            {
                return;
            }
            _conflicts.Add(component);
        }

        private void ClearPlacementIssues(TileComponent component)
        {
            // Removes the component from both lists and then puts it down, so every Success or
            // Issue result passed to ApplyPlacementResult also ends a pick-up.
            _conflicts.Remove(component);
            _issues.Remove(component);

            ObjectsDragController.PutDown(component);
        }

        #endregion
    }
}
