/*
 * Holds the runner idle before the run begins. Start sets a trajectory that starts and ends at the
 * projected position, queues Straight and draws a random look-around delay. Update switches the
 * animator to Idle. A go, up or down command sets the run animation and FinalizationPending, and
 * up or down also begins a parallel JumpIn or TumbleIn. The look-around countdown is decreased in
 * ProcessInput.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Controllers {
    [System.Serializable]
    public sealed class RunStartController : TrackingController {
        private float _nextLookAround;
        public float MinLookAroundDelay = 10.0f;
        public float LookAroundEventTimeRange = 20.0f;
        private bool _started;

        protected override bool IsControlerComplete {
            // Reports completion unconditionally; the end of this controller is driven by
            // FinalizationPending, which is set on input.
            get { return true; }
        }

        internal override void Start(ITrajectory previous) {
            if (_trajectory == null) { _trajectory = new LiniarTrajectory(); }

            IsActive = true;

            var runnerPosition = ProjectToZeroLevel(Controller.transform.position);
            // The start tangent is the runner's forward axis, and no previous trajectory is
            // passed.
            _trajectory.Reset(runnerPosition, Controller.transform.rotation * Vector3.forward, runnerPosition, Vector3.zero, ZeroLevelPlane, null);
            RotationDirectionMask = Vector3.one;
            TranslationMask = Vector3.one;
            Controller.SetColliderSize(false);

            NextExecutingController = Controller.Straight;

            // The delay is uniform between MinLookAroundDelay and MinLookAroundDelay +
            // LookAroundEventTimeRange, which is 10 to 30 s with the defaults. A Random.value of
            // 0.25 gives 15.
            _nextLookAround = Random.value * LookAroundEventTimeRange + MinLookAroundDelay;
        }
        internal override void Update(float speed) {
            // _started limits the forced switch to Idle to the first update that finds another
            // state.
            if (Controller.AnimatorController.State != AnimatorController.States.Idle && !_started) {
                Controller.AnimatorController.SetState(AnimatorController.States.Idle);
                _started = true;
            }
            if (_nextLookAround < 0.0f && Controller.AnimatorController.State == AnimatorController.States.Idle) {
                if (Controller.AnimatorController.State == AnimatorController.States.Idle) {
                    _nextLookAround = Random.value * LookAroundEventTimeRange + MinLookAroundDelay;
                }
                else {
                    Controller.AnimatorController.SetState(AnimatorController.States.Idle_LookAround);
                }
            }
        }
        internal override void ProcessInput(Command command) {
            // Any of the three commands starts the run. The run animation is set before a parallel
            // jump or tumble is begun with null as the first argument.
            if (Command.IsGo(command) || Command.IsUp(command) || Command.IsDown(command)) {
                NextExecutingController = Controller.Straight;
                Controller.AnimatorController.SetState(AnimatorController.States.Run);
                FinalizationPending = true;
            }
            if (Command.IsUp(command)) {
                Controller.BeginParallelController(null, Controller.JumpIn);
            }
            if (Command.IsDown(command)) {
                Controller.BeginParallelController(null, Controller.TumbleIn);
            }
            // The countdown advances only when ProcessInput is called, by Time.deltaTime rather
            // than SmoothedDeltaTime.
            _nextLookAround -= Time.deltaTime;
        }
        internal override bool IsIndependantFromController(TrackingController controller) {
            return !Equals(controller);
        }
        internal override void ForceRemove() { }
    }
}
