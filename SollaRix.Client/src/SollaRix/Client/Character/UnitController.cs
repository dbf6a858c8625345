using System;
using System.Collections.Generic;
using SollaRix.Client.Character;
using SollaRix.Client.Character.Controllers;
using SollaRix.Client.Character.Controllers.Trajectory;
using SollaRix.Client.Character.Effects;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;
using SollaRix.Client.Character.Ultimates;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client
{
    /// <summary>
    /// The champion on the raid map. It hosts the movement controllers and the ultimates set up on
    /// the prefab, runs the active controllers every frame and moves the champion along their
    /// trajectories, follows the waypoint graph, carries the unit tasks (speed and health,
    /// effects, controls) and hands every trap it runs into the champion as the trap's destructor.
    /// </summary>
    public class UnitController : MonoBehaviour, ITrapDestructor, IUnitTrapDestructor
    {
        /// <summary>
        /// The champion's ultimate; Nothing means none.
        /// </summary>
        public enum Ultimates
        {
            Nothing,
            Bomb,
            Dash,
            DestructiveLeap,
            Flight,
            Invisibility,
            Rage,
            Roar,
            ShieldBlock,
            ShieldRush,
            SnowBall,
            TimeDilation
        }

        /// <summary>
        /// The champion's inspector settings.
        /// </summary>
        [Serializable]
        public sealed class ControllerSettings
        {
            public int MaxHealth = 100;
            public float CommonSpeed = 20f;
            public float MaxSpeed = 40f;
            public int WallDamage = 20;
            public int HealthBarItemsNumber = 5;
            public int HealthBarItemHealth = 20;
        }

        /// <summary>
        /// The ultimate of a champion that has none: it never starts.
        /// </summary>
        private sealed class NoUltimate : UltimatesBase
        {
            public override bool Start(UnitController controller)
            {
                return false;
            }

            protected override void Update()
            {
            }

            public override void OnControllerDone()
            {
            }
        }

        #region INSPECTOR

        public ControllerSettings Settings = new ControllerSettings();
        public EffectSettings EffectSettings = new EffectSettings();
        public float Acceleration = 10f;
        /// <summary>
        /// Height of the ground the champion runs on.
        /// </summary>
        public float Offset;

        public RunStartController RunStart = new RunStartController();
        public StandController Stand = new StandController();
        public RunController Straight = new RunController();
        public TurnController Turn = new TurnController();
        public RunContinueTurnController BounceAndRun = new RunContinueTurnController();
        public WallBounceController WallBounce = new WallBounceController();
        public ReturnController Return = new ReturnController();
        public TrapBounceController TrapBounce = new TrapBounceController();
        public TrapElectroshockController TrapElectroshock = new TrapElectroshockController();
        public DeathController Death = new DeathController();
        public UltBombController UltimateBombTrack = new UltBombController();
        public UltDashController UltimateDashTrack = new UltDashController();
        public UltDestructiveLeapController UltimateDestructiveLeapTrack = new UltDestructiveLeapController();
        public UltFlightController UltimateFlightTrack = new UltFlightController();
        public UltRoarController UltimateRoarTrack = new UltRoarController();
        public UltShieldBlockController UltimateShieldBlockTrack = new UltShieldBlockController();
        public UltShieldRushController UltimateShieldRushTrack = new UltShieldRushController();
        public UltSnowBallController UltimateSnowBallTrack = new UltSnowBallController();
        public UltTimeDilationController UltimateTimeDilationTrack = new UltTimeDilationController();
        public UltInvisibilityController UltimateInvisibilityTrack = new UltInvisibilityController();
        public TrapTreadmillController TrapTreadmillTracking = new TrapTreadmillController();
        public JumpInController JumpIn = new JumpInController();
        public JumpOutController JumpOut = new JumpOutController();
        public TumbleInController TumbleIn = new TumbleInController();
        public TumbleOutController TumbleOut = new TumbleOutController();
        public FallController Fall = new FallController();

        public Ultimates CurrentUltimate;
        public BombUltimate Bomb = new BombUltimate();
        public DashUltimate Dash = new DashUltimate();
        public DestructiveLeapUltimate DestructiveLeap = new DestructiveLeapUltimate();
        public FlightUltimate Flight = new FlightUltimate();
        public InvisibilityUltimate Invisibility = new InvisibilityUltimate();
        public RageUltimate Rage = new RageUltimate();
        public RoarUltimate Roar = new RoarUltimate();
        public ShieldBlockUltimate ShieldBlock = new ShieldBlockUltimate();
        public ShieldRushUltimate ShieldRush = new ShieldRushUltimate();
        public SnowBallUltimate SnowBall = new SnowBallUltimate();
        public TimeDilationUltimate TimeDilation = new TimeDilationUltimate();

        #endregion

        private readonly List<TrackingController> _trackingControllers = new List<TrackingController>();
        private readonly Queue<Command> _commands = new Queue<Command>();
        private readonly UnitSpeedRegulator _speedRegulator = new UnitSpeedRegulator();
        private readonly UnitEffectsManager _effects = new UnitEffectsManager();
        private readonly CharacterControlsManager _controlsManager = new CharacterControlsManager();
        private readonly UltimatesBase _noUltimate = new NoUltimate();
        private readonly List<PathUnderEffect> _underEffectPaths = new List<PathUnderEffect>();
        private readonly Stack<ushort> _pointersIdPassed = new Stack<ushort>();
        private IUnitControllerTask[] _tasks = new IUnitControllerTask[0];

        private ushort _characterId;
        private CapsuleCollider _collider;
        private float _colliderHeight;
        private Vector3 _colliderCenter;
        private bool _killed;

        private Action _updateAction = () => { };
        private Action<Collider> _onCollision = otherCollider => { };

        /// <summary>
        /// Raised once, when the champion's death has played out.
        /// </summary>
        public event Action Killed;

        /// <summary>
        /// Called when the Return animation ends; the animation event OnAnimationFinished invokes
        /// it.
        /// </summary>
        public Action ReturnFinished;

        /// <summary>
        /// Told of every new next pointer, after the change.
        /// </summary>
        public Action<Pointer> NextPointerChange;

        /// <summary>
        /// Told of every next pointer change before it is made, with the old and the new pointer.
        /// </summary>
        public Action<Pointer, Pointer> PreviewNextPointerChange;

        #region PROPERTIES

        public AnimatorController AnimatorController { get; private set; }
        public Animator Animator { get; private set; }
        public SkinnedMeshRenderer Renderer { get; private set; }

        public Transform Transform
        {
            get { return transform; }
        }

        public UnitSpeedRegulator SpeedRegulator
        {
            get { return _speedRegulator; }
        }

        public UnitEffectsManager Effects
        {
            get { return _effects; }
        }

        public CharacterControlsManager ControlsManager
        {
            get { return _controlsManager; }
        }

        /// <summary>
        /// Every controller of the champion, active or not; the active ones are run each frame.
        /// </summary>
        public List<TrackingController> TrackingControllers
        {
            get { return _trackingControllers; }
        }

        /// <summary>
        /// The ultimate chosen by CurrentUltimate; never null.
        /// </summary>
        public UltimatesBase ChampionUltimate
        {
            get { return GetUltimate(CurrentUltimate) ?? _noUltimate; }
        }

        /// <summary>
        /// The champion's normal running speed.
        /// </summary>
        public float Speed
        {
            get { return Settings.CommonSpeed; }
        }

        public float CurrSpeed
        {
            get { return _speedRegulator.CurrentSpeed; }
            set { _speedRegulator.CurrentSpeed = value; }
        }

        public float TargetSpeed
        {
            get { return _speedRegulator.TargetSpeed; }
            set { _speedRegulator.TargetSpeed = value; }
        }

        public float CurrAcceleration { get; set; }

        public int CurrHealth
        {
            get { return _speedRegulator.CurrentHealth; }
            set { _speedRegulator.CurrentHealth = value; }
        }

        public int MaxHealth
        {
            get { return Settings.MaxHealth; }
            set { Settings.MaxHealth = value; }
        }

        /// <summary>
        /// The direction the controllers have chosen, in the champion's own space: forward, left,
        /// right or back.
        /// </summary>
        public Vector3 MovementDirection { get; set; }

        /// <summary>
        /// The world position of the pointer the champion runs to.
        /// </summary>
        public Vector3 TargetPosition { get; set; }

        public float DistanceTraveled { get; set; }

        /// <summary>
        /// While set the champion stands frozen; a debugging aid.
        /// </summary>
        public bool DebuggingHalt { get; set; }

        public Pointer NextPointer { get; set; }
        public Pointer PreviousPointer { get; private set; }

        public Stack<ushort> PointersIdPassed
        {
            get { return _pointersIdPassed; }
        }

        /// <summary>
        /// Strips of ground under an effect, such as the ice a snowball leaves.
        /// </summary>
        public List<PathUnderEffect> UnderEffectPaths
        {
            get { return _underEffectPaths; }
        }

        #endregion

        #region UNITY ---- MESSAGES

        private void Awake()
        {
            AnimatorController = GetComponent<AnimatorController>();
            Animator = GetComponent<Animator>();
            Renderer = GetComponentInChildren<SkinnedMeshRenderer>();
            _collider = GetComponent<CapsuleCollider>();
            if (_collider != null)
            {
                _colliderHeight = _collider.height;
                _colliderCenter = _collider.center;
            }

            _trackingControllers.AddRange(new TrackingController[]
                {
                    RunStart, Stand, Straight, Turn, BounceAndRun, WallBounce, Return, TrapBounce, TrapElectroshock, Death,
                    UltimateBombTrack, UltimateDashTrack, UltimateDestructiveLeapTrack, UltimateFlightTrack, UltimateRoarTrack,
                    UltimateShieldBlockTrack, UltimateShieldRushTrack, UltimateSnowBallTrack, UltimateTimeDilationTrack,
                    UltimateInvisibilityTrack, TrapTreadmillTracking, JumpIn, JumpOut, TumbleIn, TumbleOut, Fall
                });
            foreach (TrackingController trackingController in _trackingControllers)
            {
                trackingController.Controller = this;
            }

            Bomb.TrackingController = UltimateBombTrack;
            Dash.TrackingController = UltimateDashTrack;
            DestructiveLeap.TrackingController = UltimateDestructiveLeapTrack;
            Flight.TrackingController = UltimateFlightTrack;
            Invisibility.TrackingController = UltimateInvisibilityTrack;
            Roar.TrackingController = UltimateRoarTrack;
            ShieldBlock.TrackingController = UltimateShieldBlockTrack;
            ShieldRush.TrackingController = UltimateShieldRushTrack;
            SnowBall.TrackingController = UltimateSnowBallTrack;
            TimeDilation.TrackingController = UltimateTimeDilationTrack;

            ReturnFinished = Return.OnReturnFinished;

            EffectSettings.Initialize(this);
        }

        /// <summary>
        /// Each frame: ultimate cooldowns, the per-frame action, the queued commands, the active
        /// controllers and the move along their trajectories, the hand-over of finished
        /// controllers, then the unit tasks.
        /// </summary>
        private void Update()
        {
            UltimatesBase.CooldownUpdate();

            if (DebuggingHalt || _killed)
                return;

            _updateAction();

            while (_commands.Count > 0)
            {
                DispatchCommand(_commands.Dequeue());
            }

            TrackingController[] controllers = _trackingControllers.ToArray();
            float speed = CurrSpeed;
            foreach (TrackingController trackingController in controllers)
            {
                if (trackingController.IsActive)
                    trackingController.Update(speed);
            }

            ApplyTrajectories();

            foreach (TrackingController trackingController in controllers)
            {
                if (trackingController.IsActive && trackingController.FinalizationPending)
                    FinishController(trackingController);
            }

            if (_killed)
                return;

            foreach (IUnitControllerTask task in _tasks)
            {
                task.Update(this);
            }
        }

        /// <summary>
        /// Every trap part on the collider entered gets the champion as its destructor.
        /// </summary>
        private void OnTriggerEnter(Collider otherCollider)
        {
            foreach (IDestructableTrap trap in GetTraps(otherCollider))
            {
                trap.DestroyerCollisionEnter(this, otherCollider);
            }
            _onCollision(otherCollider);
        }

        private void OnTriggerExit(Collider otherCollider)
        {
            foreach (IDestructableTrap trap in GetTraps(otherCollider))
            {
                trap.DestroyerCollisionExit(this, otherCollider);
            }
        }

        /// <summary>
        /// Animation event at the end of the Return clip.
        /// </summary>
        private void OnAnimationFinished()
        {
            if (ReturnFinished != null)
                ReturnFinished();
        }

        #endregion

        #region TASKS

        /// <summary>
        /// Starts the unit tasks: speed and health first, then effects and controls.
        /// </summary>
        public void InitializeTasks()
        {
            _tasks = new IUnitControllerTask[] {_speedRegulator, _effects, _controlsManager};
            foreach (IUnitControllerTask task in _tasks)
            {
                task.Start(this);
            }
        }

        /// <summary>
        /// Stops the unit tasks and the champion with them, which is about to be destroyed.
        /// </summary>
        public void CancelAllTasks()
        {
            foreach (IUnitControllerTask task in _tasks)
            {
                task.Stop(this);
            }
            _tasks = new IUnitControllerTask[0];
            enabled = false;
        }

        #endregion

        #region CONTROLLERS

        /// <summary>
        /// Queues a command for the next frame: an ultimate activation starts the ultimate it
        /// names, any other command goes to the active controllers.
        /// </summary>
        public void ActivateController(Command command)
        {
            _commands.Enqueue(command);
        }

        /// <summary>
        /// Drops the commands not yet carried out.
        /// </summary>
        public void ClearCommands()
        {
            _commands.Clear();
        }

        /// <summary>
        /// Stops every other controller and starts the given one, continuing from the trajectory
        /// of 'from' when it has one.
        /// </summary>
        public void BeginExclusiveController(TrackingController from, TrackingController to)
        {
            foreach (TrackingController trackingController in _trackingControllers.ToArray())
            {
                if (trackingController == to || !trackingController.IsActive)
                    continue;
                trackingController.IsActive = false;
                trackingController.FinalizationPending = false;
            }

            StartController(to, from != null ? from.Trajectory : null);
        }

        /// <summary>
        /// Starts the given controller next to the active ones; it first removes the controllers
        /// it cannot run with.
        /// </summary>
        public void BeginParallelController(TrackingController from, TrackingController to)
        {
            to.ForceRemove();
            StartController(to, from != null ? from.Trajectory : null);
        }

        /// <summary>
        /// True when the given controller can run alongside every active one.
        /// </summary>
        public bool IsIndependantFromActive(TrackingController trackingController)
        {
            foreach (TrackingController active in _trackingControllers)
            {
                if (active.IsActive && !trackingController.IsIndependantFromController(active))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A tumbling champion's collider is half as high.
        /// </summary>
        public void SetColliderSize(bool tumbling)
        {
            if (_collider == null)
                return;
            _collider.height = tumbling ? _colliderHeight * 0.5f : _colliderHeight;
            _collider.center = tumbling ? _colliderCenter * 0.5f : _colliderCenter;
        }

        private void DispatchCommand(Command command)
        {
            if (Command.IsUltActivation(command))
            {
                UltimatesBase ultimate = GetUltimate(command.Ultimate);
                if (ultimate != null)
                    ultimate.Start(this);
                return;
            }

            foreach (TrackingController trackingController in _trackingControllers.FindAll(c => c.IsActive))
            {
                trackingController.ProcessInput(command);
            }
        }

        private void StartController(TrackingController trackingController, ITrajectory previous)
        {
            trackingController.FinalizationPending = false;
            trackingController.Start(previous);
        }

        /// <summary>
        /// A finished controller hands over to its next one; the death controller has none, and
        /// its end is the champion's death.
        /// </summary>
        private void FinishController(TrackingController trackingController)
        {
            trackingController.FinalizationPending = false;
            trackingController.IsActive = false;
            trackingController.Complete();

            TrackingController next = trackingController.NextExecutingController;
            if (next != null)
            {
                StartController(next, trackingController.Trajectory);
            }
            else if (trackingController == Death && !_killed)
            {
                _killed = true;
                if (Killed != null)
                    Killed();
                CharacterManager.Instance.KillCharacter();
            }
        }

        /// <summary>
        /// Moves and turns the champion along the active controllers' trajectories: each takes
        /// the position axes of its translation mask, in list order, and the last one with a
        /// rotation mask sets the facing.
        /// </summary>
        private void ApplyTrajectories()
        {
            Vector3 position = transform.position;
            Vector3 lookDirection = Vector3.zero;

            foreach (TrackingController trackingController in _trackingControllers)
            {
                ITrajectory trajectory = trackingController.Trajectory;
                if (!trackingController.IsActive || trajectory == null)
                    continue;

                Vector3 mask = trackingController.TranslationMask;
                position = Vector3.Scale(mask, trajectory.RunnerPosition) + Vector3.Scale(Vector3.one - mask, position);

                if (trackingController.RotationDirectionMask != Vector3.zero)
                    lookDirection = Vector3.Scale(trackingController.RotationDirectionMask, trajectory.LookDirecton);
            }

            transform.position = position;
            if (lookDirection.sqrMagnitude > 0.000001f)
                transform.rotation = Quaternion.LookRotation(lookDirection);
        }

        private UltimatesBase GetUltimate(Ultimates ultimate)
        {
            switch (ultimate)
            {
                case Ultimates.Bomb:
                    return Bomb;
                case Ultimates.Dash:
                    return Dash;
                case Ultimates.DestructiveLeap:
                    return DestructiveLeap;
                case Ultimates.Flight:
                    return Flight;
                case Ultimates.Invisibility:
                    return Invisibility;
                case Ultimates.Rage:
                    return Rage;
                case Ultimates.Roar:
                    return Roar;
                case Ultimates.ShieldBlock:
                    return ShieldBlock;
                case Ultimates.ShieldRush:
                    return ShieldRush;
                case Ultimates.SnowBall:
                    return SnowBall;
                case Ultimates.TimeDilation:
                    return TimeDilation;
                default:
                    return null;
            }
        }

        #endregion

        #region HEALTH

        public bool UpdateHealth(int delta, IDestructableTrap incident)
        {
            return _speedRegulator.UpdateHealth(delta, incident);
        }

        /// <summary>
        /// Damage from a source that is not a trap.
        /// </summary>
        public void DealDamage(int damage)
        {
            _speedRegulator.UpdateHealth(-damage, null);
        }

        #endregion

        #region WAYPOINTS

        /// <summary>
        /// Places the champion on the waypoint graph at its start pointer, which is also the first
        /// pointer it runs to, where it waits for its run to start.
        /// </summary>
        public void Initialize(ushort characterId, ushort startPointerId)
        {
            _characterId = characterId;
            Pointer start = CharacterManager.Instance.GetPointer(startPointerId);
            PreviousPointer = start;
            NextPointer = start;
            TargetPosition = PointerPosition(startPointerId);
            BeginExclusiveController(null, RunStart);
        }

        public bool ContainsPointerClosestToDirection(Vector3 direction, float maxAngle)
        {
            return CharacterManager.Instance.ContainsPointerClosestToDirection(_characterId, direction, maxAngle);
        }

        /// <summary>
        /// Makes the neighbour of the next pointer that lies in the direction the new next pointer
        /// and its position the new target; nothing changes when there is none.
        /// </summary>
        public void SelectPointerClosestToDirection(Vector3 direction, float maxAngle)
        {
            Pointer pointer = CharacterManager.Instance.GetPointerClosestToDirection(_characterId, direction, maxAngle);
            if (pointer.ID == 0)
                return;
            ChangeNextPointer(pointer);
        }

        /// <summary>
        /// Goes back to the pointer passed last when it lies in the direction from the next
        /// pointer.
        /// </summary>
        public bool SelectPreviousPointerClosestToDirection(Vector3 direction, float maxAngle)
        {
            Pointer pointer = CharacterManager.Instance.GetPointerClosestToDirection(_characterId, direction, maxAngle);
            if (pointer.ID == 0 || pointer.ID != PreviousPointer.ID)
                return false;
            ChangeNextPointer(pointer);
            return true;
        }

        public void SelectPointerWithPosition(IntVector2 position)
        {
            Pointer pointer = CharacterManager.Instance.GetPointerWithPosition(position);
            if (pointer.ID == ushort.MaxValue)
                return;
            ChangeNextPointer(pointer);
        }

        /// <summary>
        /// The pointers straight ahead of the champion, from the next pointer on.
        /// </summary>
        public ushort[] CollectPointersAhead()
        {
            return CharacterManager.Instance.CollectPointersAhead(_characterId, transform.forward);
        }

        public Vector3 PointerPosition(ushort pointerId)
        {
            return CharacterManager.Instance.ToSpacePositon(_characterId, CharacterManager.Instance.GetPointer(pointerId));
        }

        /// <summary>
        /// Removes the vertical part of a vector.
        /// </summary>
        public Vector3 ProjectToZeroLevel(Vector3 vector)
        {
            return vector - Vector3.Project(vector, Vector3.up);
        }

        private void ChangeNextPointer(Pointer pointer)
        {
            Pointer previous = NextPointer;
            if (PreviewNextPointerChange != null)
                PreviewNextPointerChange(previous, pointer);

            PreviousPointer = previous;
            _pointersIdPassed.Push(previous.ID);
            NextPointer = pointer;
            TargetPosition = PointerPosition(pointer.ID);

            if (NextPointerChange != null)
                NextPointerChange(pointer);
        }

        #endregion

        #region TRAP ---- DESTRUCTOR

        public IUnitTrapDestructor UnitTrapDestructor
        {
            get { return this; }
        }

        public Action UpdateAction
        {
            get { return _updateAction; }
            set { _updateAction = value; }
        }

        public Action<Collider> OnCollision
        {
            get { return _onCollision; }
            set { _onCollision = value; }
        }

        bool IUnitTrapDestructor.UpdateHealth(float delta, IDestructableTrap incident)
        {
            return _speedRegulator.UpdateHealth(delta, incident);
        }

        public void EnableBallistaDamageEffect(Vector3 hitPosition)
        {
            EffectSettings.StunHit.Enable(this);
        }

        public void EnableElectroshockEffect(float damage, float fadeIn, float fadeOut)
        {
            _effects.AddElectroshockerEffect(damage, fadeIn, fadeOut);
        }

        public bool IsInvisibleNow()
        {
            return Invisibility.IsEnabled;
        }

        public bool CanUpdateHelath
        {
            get { return _speedRegulator.CanUpdateHealth; }
        }

        private static IEnumerable<IDestructableTrap> GetTraps(Collider otherCollider)
        {
            foreach (MonoBehaviour behaviour in otherCollider.GetComponents<MonoBehaviour>())
            {
                var trap = behaviour as IDestructableTrap;
                if (trap != null)
                    yield return trap;
            }
        }

        #endregion
    }
}
