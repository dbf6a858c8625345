/*
 * Keeps one process-wide character manager, created by the static constructor with the default
 * input policy and game mode, and holds a single character and its shadow in static fields.
 * CharInstantiate and CharInstantiateAdditive spawn the runner on a waypoint graph of Pointers,
 * which InitializeWaypoints indexes by ID. An ICharacterManagerMode decides how prefabs are found,
 * set up and torn down. SetCommand turns each InputCommandType into a Command for the
 * UnitController and raises the matching event. Direction queries walk the graph by picking
 * neighbors whose bearing lies within a fixed cone around the requested direction.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Camera;
using SollaRix.Client.Character.Controllers;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.Character.Shadow;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.Raid;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.UI;
using SollaRix.Services;
using SollaRix.Services.Containers.Raid;
using UnityEngine;

using Object = UnityEngine.Object;


namespace SollaRix.Client.Character {
    public sealed class CharacterManager {
        /// <summary>
        /// Changed only by SetGameMode and SetTestMode. Every spawn, teardown and pointer-change
        /// callback goes through whichever mode is current at that moment.
        /// </summary>
        private ICharacterManagerMode _currentMode;

        private readonly CharacterManagerGameMode _gameMode = new CharacterManagerGameMode();
        private readonly CharacterManagerTestMode _testMode = new CharacterManagerTestMode();

        /// <summary>
        /// KillCharacter raises this only when it has a subscriber.
        /// </summary>
        public Action<TotalRaidContainer> CharacterDied;

        /// <summary>
        /// These three start as empty delegates, so they can be invoked without a null check.
        /// </summary>
        public Action<int> UpdateHealthBar = delegate { };
        public Action HealthBarStartInvincibility = delegate { };
        public Action HealthBarStopInvincibility = delegate { };
        public Action<float> HealthUpdate;

        /// <summary>
        /// Backed by a plain list, so adding the same handler twice stores it twice, and remove
        /// takes out only its first occurrence.
        /// </summary>
        private readonly List<Action<CharacterManager>> _onStartRun = new List<Action<CharacterManager>>();
        public event Action<CharacterManager> OnStartRun {
            add { _onStartRun.Add(value); }
            remove { _onStartRun.Remove(value); }
        }

        private readonly List<Action<CharacterManager>> _onSetJumpActions = new List<Action<CharacterManager>>();
        public event Action<CharacterManager> OnSetJump {
            add { _onSetJumpActions.Add(value); }
            remove { _onSetJumpActions.Remove(value); }
        }
        public event Action<CharacterManager> OnSetLeftTurn;
        public event Action<CharacterManager> OnSetRightTurn;
        public event Action<CharacterManager> OnSetFall;
        public event Action<CharacterManager> OnSetThrow;

        private readonly List<Action<CharacterManager>> _onSetThumbleActions = new List<Action<CharacterManager>>();
        public event Action<CharacterManager> OnSetThumble {
            add { _onSetThumbleActions.Add(value); }
            remove { _onSetThumbleActions.Remove(value); }
        }

        public float GetUltimateTotalCooldownTime {
            get { return _character.ChampionUltimate.GetUltimateTotalCooldownTime; }
        }
        public float GetUltimateCurrentCooldownTime {
            get { return _character.ChampionUltimate.GetUltimateCurrentCooldownTime; }
        }
        public float GetUltimateCurrentCooldownTimeNormalized {
            get { return _character.ChampionUltimate.GetUltimateCurrentCooldownTimeNormalized; }
        }

        /// <summary>
        /// Static like _character, so every user of Instance sees the same spawned objects.
        /// </summary>
        private static Object _characterObj;

        public event Action OnUltStart = delegate { };

        public event Action OnUltEnd = delegate { };

        public static CharacterManager Instance { get; private set; }

        private static UnitController _character;
        public static UnitController Character { get { return _character; } }

        public bool CharacterPresent { get { return _character != null; } }

        private IInputHandlingPolicy _activeInputHandlingPolicy;
        public IInputHandlingPolicy ActiveInputHandlingPolicy {
            get { return _activeInputHandlingPolicy; }
            set {
                if (value == null)
                    throw new ArgumentException("ActiveInputHandlingPolicy cannot be null");
                _activeInputHandlingPolicy = value;
            }
        }

        public CharacterManager()
        {
        }

        /// <summary>
        /// Runs once before the type is first used, so Instance exists and is in game mode before
        /// any static member is read.
        /// </summary>
        static CharacterManager()
        {
            Instance = new CharacterManager
            {
                _activeInputHandlingPolicy = InputHandlingPolicy.Default
            };
            Instance.SetGameMode();
        }

        public void SetGameMode()
        {
            _currentMode = _gameMode;
        }

        public void SetTestMode()
        {
            _currentMode = _testMode;
        }

        /// <summary>
        /// Only rebuilds the waypoint table; currPos is ignored.
        /// </summary>
        public void Initialize(Pointer[] pointers, IntVector2 currPos)
        {
            InitializeWaypoints(pointers);
        }

        public void CharInstantiate(Pointer[] pointers, IntVector2 currPos, string characterPrefabName)
        {
            // In game mode the name must be in the synced character collection; test mode accepts
            // every name.
            if (!_currentMode.CheckPrefabName(characterPrefabName))
            {
                Debug.LogError(characterPrefabName + " prefab is not available");
                return;
            }

            // Only one character exists at a time, so the previous one is torn down first.
            if (_character != null)
                DestroyCharacter();

            var pointerID = default(ushort);
            var nextPointerID = default(ushort);

            // Finds the pointer at currPos and takes its first neighbor as the next target, so
            // that pointer needs at least one neighbor. If no pointer matches, both IDs stay 0.
            for (var i = 0; i < pointers.Length; i++)
                if (pointers[i].Position == currPos)
                {
                    pointerID = pointers[i].ID;
                    nextPointerID = pointers[i].Nabers[0];
                    break;
                }

            var nextWayPoint = new IntVector2();

            foreach (var point in pointers)
                if (point.ID == nextPointerID)
                {
                    nextWayPoint = point.Position;
                    break;
                }

            InitializeWaypoints(pointers);


            // The facing is the flat XZ vector from the start to the next waypoint. For example,
            // currPos (2, 3) and next (2, 4) give (0, 0, 1), so the runner faces positive Z.
            var dir = new Vector3(nextWayPoint.X, 0, nextWayPoint.Z) -
                new Vector3(currPos.X, 0, currPos.Z);
            
            var position = GameMath.RealPosition(currPos);
            _characterObj = _currentMode.Instantiate(characterPrefabName, position, dir);
            _character = ((GameObject)_characterObj).GetComponent<UnitController>();
            _character.NextPointerChange = NextPointerChange;
            _character.Initialize(0, pointerID);
            _character.InitializeTasks();

            // The mode fills _characterShadow; test mode sets it to null.
            _currentMode.ConfigureCharacter(_character, out _characterShadow);
        }

        /// <summary>
        /// Swaps the current champion for another prefab in place, keeping position, facing, next
        /// pointer and target position, and takes health from the raid's champion description. It
        /// always uses the synced collection, camera and shadow setup directly, whatever the
        /// current mode.
        /// </summary>
        public void CharInstantiateAdditive(string characterPrefabName)
        {
            // The cast gives null when nothing was spawned, and Unity's overloaded equality also
            // treats a destroyed object as null.
            var charPresent = (GameObject)_characterObj;
            if (charPresent == null)
            {
                Debug.LogError("Old champion missing");
                return;
            }

            // save old character position, views, rotations
            var lastCharTransform = charPresent.transform.position;
            var charLookingDir = charPresent.transform.forward;
            var lastCharacterController = _character;

            // new character
            var lastNextPointer = lastCharacterController.NextPointer;
            var firstPresentPointer = lastCharacterController.PreviousPointer.ID;
            var lastTargetPosition = lastCharacterController.TargetPosition;

            // Both lookups happen before DestroyCharacter, so a missing entry or runner prefab
            // leaves the old champion running.
            var syncCharacter = SyncAssetCollections.Characters.GetItem(characterPrefabName);
            if (syncCharacter == null)
            {
                Debug.LogError(string.Format("Champion prefab {0} not found in champions collection!", characterPrefabName));
                return;
            }
            var characterPrefab = syncCharacter.RunnerPrefab;
            if (characterPrefab == null)
            {
                Debug.LogError(string.Format("Champion {0} has no runner prefab!", characterPrefabName));
                return;
            }

            // destroy
            DestroyCharacter();

            // Runs only once the new runner prefab is known.
            _characterObj = Object.Instantiate(characterPrefab, lastCharTransform, Quaternion.LookRotation(charLookingDir));
            _character = ((GameObject)_characterObj).GetComponent<UnitController>();


            //new controller
            _character.NextPointer = lastNextPointer;
            _character.TargetPosition = lastTargetPosition;
            // Pushes the old champion's previous pointer ID, so the new one's passed-pointer
            // history starts where the old one stood.
            _character.PointersIdPassed.Push(firstPresentPointer);
            _character.NextPointerChange = NextPointerChange;
            // RunStart is started directly here, while CharInstantiate calls Initialize on a fresh
            // spawn.
            _character.RunStart.Start(null);
            _character.InitializeTasks();

            // restore focus
            CameraController.Instance.RequestThirdPersonCamera(_character.transform);

            _characterShadow = new GameObject("CharacterShadow");
            var newShadow = _characterShadow.AddComponent<ShadowController>();
            newShadow.Target = _character.Renderer.gameObject;
            newShadow.TargetTransform = _character.Transform;

            // sets current health for newly spawned champion,  taken from structure from ChampionsThrower
            var champDescription = RaidController.Instance.Champions.GetDescriptionByClass(characterPrefabName);
            // When the raid has no description for this class name, CurrentHealth is left as the
            // new instance has it.
            if (champDescription != null)
                _character.SpeedRegulator.CurrentHealth = champDescription.CurrentChampionHealth;

        }

        /// <summary>
        /// Also clears the static references, so CharacterPresent is false afterwards.
        /// </summary>
        public void UnloadResources()
        {
            if (_character != null)
                DestroyCharacter();
            _characterObj = null;
            _character = null;
        }



        private void NextPointerChange(Pointer pointer)
        {
            // The current mode is read on each call, so switching modes after spawning changes
            // where pointer changes go.
            _currentMode.NextPointerChange(pointer);
        }
        
        public void CurrentultimateInvokeStop()
        {
            // Raises OnUltEnd without sending a deactivate command, unlike UltStop.
            OnUltEnd.SafeInvoke();
        }

    

        internal Pointer GetPointer(ushort pointerId)
        {
            // Indexes straight into the table built by InitializeWaypoints. An ID above the
            // largest loaded one throws IndexOutOfRangeException, and an unused slot returns a
            // default Pointer.
            return _wayPoints[(int) pointerId];
        }

        private Pointer[] _wayPoints;
        private GameObject _characterShadow;

        /// <summary>
        /// Builds a lookup array sized by the largest ID; for IDs {1, 4, 7} it has length 8, with
        /// slots 0, 2, 3, 5 and 6 left default. A duplicate ID keeps the last pointer seen, and an
        /// empty input gives length 1.
        /// </summary>
        private void InitializeWaypoints(Pointer[] wayPoints)
        {
            ushort maxId = 0;

            foreach (var wayPoint in wayPoints)
                if (wayPoint.ID > maxId)
                    maxId = wayPoint.ID;

            _wayPoints = new Pointer[maxId+1];
            foreach (var wayPoint in wayPoints)
                _wayPoints[ wayPoint.ID ] = wayPoint;
        }

        public Vector3 ToSpacePositon(ushort characterId, Pointer pointer) {
            var result = GameMath.RealPosition(pointer.Position);
            // The height comes from the character's Offset and replaces the height RealPosition
            // returned.
            result.y = GetCharacter(characterId).Offset;

            return result;
        }


        public bool ContainsPointerClosestToDirection(ushort characterId, Vector3 direction, float maxAngle = float.MaxValue)
        {
            UnitController character = GetCharacter(characterId);
            var pointer = CalculatePointerClosestToDirection(character.NextPointer,
                                                        direction, 
                                                        maxAngle);
            // CalculatePointerClosestToDirection's callers treat ID 0 as "nothing found", so any
            // other ID means a neighbor of the next pointer lies in that direction.
            return pointer.ID != 0;
        }

        public Pointer GetPointerClosestToDirection(ushort characterId, Vector3 direction, float maxAngle = float.MaxValue)
        {
            UnitController character = GetCharacter(characterId);
            var pointer = CalculatePointerClosestToDirection(character.NextPointer,
                                                        direction, 
                                                        float.MaxValue );
            return pointer;
        }

        public Pointer GetPointerWithPosition(IntVector2 position)
        {
            // This method signals "not found" with ID ushort.MaxValue, not with the ID 0 the
            // direction searches use.
            Pointer result = new Pointer() { ID = ushort.MaxValue };

            // Scans the whole table, default slots included, and returns the first pointer at that
            // position.
            foreach (var pointer in _wayPoints)
            {
                if (pointer.Position == position)
                {
                    result = pointer;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets around all in given direction.
        /// </summary>
        /// <param name="characterId">Character id.</param>
        /// <param name="direction">Direction.</param>
        /// <param name="maxAngle">Max angle.</param>
        /// <returns></returns>
        public ushort[] CollectPointersAhead(ushort characterId, Vector3 direction, float maxAngle = float.MaxValue)
        {
            // Follows the chain from the character's next pointer, each step taking the neighbor
            // that lies in the direction, and stops at the first step whose result has ID 0. The
            // starting pointer is included.
            List<ushort> res = new List<ushort>();

            UnitController character = GetCharacter(characterId);
            var p = character.NextPointer;

            while (p.ID != 0)
            {
                res.Add(p.ID);
                p = CalculatePointerClosestToDirection(p, direction, float.MaxValue);
            }

            return res.ToArray();
        }

        /// <summary>Old Deprecated.</summary>
        /// <param name="inspectedPointerPosition"></param>
        /// <param name="direction"></param>
        /// <param name="charOffset"></param>
        /// <param name="inspectedPointer"></param>
        /// <param name="maxAngle"></param>
        /// <returns></returns>
        private Pointer CalculatePointerClosestToDirection(Vector3 inspectedPointerPosition, Vector3 direction, float charOffset, Pointer inspectedPointer, float maxAngle = float.MaxValue)
        {
            return CalculatePointerClosestToDirection(inspectedPointer, direction, maxAngle);
        }

        private Pointer CalculatePointerClosestToDirection(Pointer inspectedPointer, Vector3 direction, float maxAngle = float.MaxValue)
        {
            // Returns the first neighbor, in Nabers order, whose unit offset has a dot product
            // above 0.9 with the normalized direction, a cone of about 25.8 degrees. For direction
            // (0, 0, 1), a neighbor offset (0, 0, 2) gives 1 and is chosen, while (1, 0, 1) gives
            // about 0.707 and is skipped. A zero direction normalizes to zero and matches nothing,
            // and with no match the new Pointer() is returned.
            Pointer result = new Pointer();

            Vector3 a = GameMath.RealPosition(inspectedPointer.Position);
            direction.Normalize();

            foreach (var t in inspectedPointer.Nabers)
            {
                var pointer = _wayPoints[t];
                Vector3 target = GameMath.RealPosition(pointer.Position);
                Vector3 b = target - a;
                b.Normalize();

                float value = Vector3.Dot(direction, b);
                if(value > 0.9f)
                {
                    return pointer;
                }
            }

            return result;
        }


        public AnimatorController.States GetCharacterAnimationState
        {
            get { return Character.AnimatorController.State; }
        }

        private UnitController GetCharacter(ushort characterID) {
            // The id is not used; this returns the single static character.
            return _character;
        }

        public void DestroyCharacter() {
            // Camera release and task cancellation sit inside try, so an exception there is logged
            // and the shadow and character objects are still destroyed in finally.
            try {
                _currentMode.FreeCamera();
                if(_character != null)
                    _character.CancelAllTasks();
            } catch (Exception e) {
                Debug.LogException(e);
            } finally { 
                _characterShadow.Destroy();
                _characterObj.Destroy();
            }
        }

        public void KillCharacter()
        {
            // Passes the distance travelled to CharacterDied subscribers, then plays the death
            // sound; it does not destroy the character.
            var container = new TotalRaidContainer {DistanceTraveled = _character.DistanceTraveled};

            if (CharacterDied != null)
                CharacterDied(container);
            MusicManager.PlayCharacterDeathSound();
        }


        public void StartRun()
        {
            // Ends invincibility and sends go, makes Stand and Straight the exclusive controllers,
            // and then notifies OnStartRun handlers.
            _character.SpeedRegulator.StopInvincibility();
            _character.ActivateController(Command.go);
            _character.BeginExclusiveController(
                _character.Stand,
                _character.Straight
            );
            _onStartRun.Invoke(this);
        }

        private void SetRightTurn()
        {
            _character.ActivateController(Command.right);
            OnSetRightTurn.SafeInvoke(this);
        }
        private void SetLeftTurn()
        {
            _character.ActivateController(Command.left);
            OnSetLeftTurn.SafeInvoke(this);
        }

        public void SetJump()
        {
            _character.ActivateController(Command.up);
            _onSetJumpActions.Invoke(this);
        }
        private void SetThumble()
        {
            _character.ActivateController(Command.down);
            _onSetThumbleActions.Invoke(this);
        }

        public void SetFall()
        {
            // SetFall and SetThrow both log an error and still raise their events.
            Debug.LogError("CharacterManager:SetFall not implemented");
            OnSetFall.SafeInvoke(this);
        }
        public void SetThrow()
        {
            Debug.LogError("CharacterManager:SetThrow not implemented");
            OnSetThrow.SafeInvoke(this);
        }
        public void StartStand()
        {
            _character.ClearCommands();
        }


        public void UltStart()
        {
            // Does nothing while an ultimate is already enabled or an electroshock trap is active.
            // Otherwise it activates the character's current ultimate and raises OnUltStart.
            if (Character.ChampionUltimate.IsEnabled)
                return;
            if (Character.TrapElectroshock.IsActive)
                return;

            _character.ActivateController(new Command(Command.CommandType.activate, _character.CurrentUltimate));
            OnUltStart.SafeInvoke();
        }

        public void UltStop()
        {
            _character.ActivateController(Command.deactivate);
            OnUltEnd.SafeInvoke();
        }


        public void DebuggingHalt()
        {
            _character.DebuggingHalt = !_character.DebuggingHalt;
        }


        public void StartUltimate(UnitController.Ultimates  ultimate)
        {
            // Uses the same guards as UltStart, but activates the given ultimate and raises no
            // OnUltStart.
            if (Character.ChampionUltimate.IsEnabled)
                return;
            if (Character.TrapElectroshock.IsActive)
                return;

            _character.ActivateController(new Command(Command.CommandType.activate, ultimate));
        }


        public void SetCommand(InputCommandType command)
        {
            // None returns at once, each other value calls its handler, and an unknown value is
            // logged rather than thrown.
            switch (command)
            {
                case InputCommandType.None:
                    return;
                case InputCommandType.Stand:
                    StartStand();
                    break;
                case InputCommandType.StartRun:
                    StartRun();
                    break;
                case InputCommandType.LeftTurn:
                    SetLeftTurn();
                    break;
                case InputCommandType.RightTurn:
                    SetRightTurn();
                    break;
                case InputCommandType.Jump:
                    SetJump();
                    break;
                case InputCommandType.Thumble:
                    SetThumble();
                    break;
                case InputCommandType.UltStart:
                    UltStart();
                    break;
                case InputCommandType.UltStop:
                    UltStop();
                    break;
                default:
                    Debug.LogError("Unhandled InputCommandType." + command);
                    break;
            }
        }


        // OnDrawGizmos
        public void OnDrawGizmos(Transform transform)
        {
            if(_wayPoints != null)
            {
            }
        }
    }
}
