/*
 * Changes the character's running speed on a treadmill trap by adding an offset, _influence, to
 * the speed captured at Start. Start chooses a filter from TrapDirection. Each Update copies the
 * step and runner position of the active Straight, Turn or UltimateFlightTrack controller into a
 * relay trajectory. It skips the speed change while a jump or tumble controller is active.
 * Otherwise it runs the current filter and writes normal speed plus influence to both current and
 * target speed. The filters switch among themselves: NotifiyCharacterOutOfTrap moves the Forward,
 * Reverse and recovery filters to RunOutFilter, which brings the influence back through zero and
 * requests finalization.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    using SollaRix.Client.Character.Controllers.Trajectory;

    [Serializable]
    public sealed class TrapTreadmillController : TrackingController
    {
        public enum TreadmillDirection
        {
            Forward,
            Reverse
        }

        public TreadmillDirection TrapDirection;

        /// <summary>
        /// Signed offset added to _normalSpeed on every applied Update: a negative value slows the
        /// character and a positive value speeds it up.
        /// </summary>
        private float _influence;

        /// <summary>
        /// Filter for the current phase. The filters reassign this field themselves to move to the
        /// next phase.
        /// </summary>
        private Action<float> _multFilter;
        private float _normalSpeed;
        private float _currentStandDelay;
        private float _maximalSpeed;

        private bool _runOutEvent;

        private readonly RelayTrajectory _relay = new RelayTrajectory();

        public float OvercomeAcceleration { get; set; }

        public float TakeOffDecceleration { get; set; }

        public float MaxOvercomeSpeed { get; set; } 

        public float TrapHaltDuration { get; set; } 

        protected override bool IsControlerComplete
        {
            get
            {
                return FinalizationPending;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            // While RunStart is active the trap is skipped: finalization is requested at once and
            // none of the state below is reset.
            if (Controller.RunStart.IsActive)
            {
                FinalizationPending = true;
                return;
            }
            if (_trajectory == null)
            {
                _trajectory = _relay;
            }

            // The relay trajectory starts with every vector at zero, and Update fills its Step and
            // RunnerPosition each frame from whichever movement controller is active.
            _trajectory.Reset(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, ZeroLevelPlane, null);

            IsActive = true;

            // Both masks are zero, so this controller adds no rotation or translation of its own
            // and only changes speed.
            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.zero;

            switch(TrapDirection)
            {
                case TreadmillDirection.Forward:
                    _multFilter = AcceleratingFilter;
                    break;
                case TreadmillDirection.Reverse:
                    _multFilter = DecreasingFilter;
                    break;
            }

            _runOutEvent = false;
            _influence = 0f;

            _normalSpeed = Controller.SpeedRegulator.CurrentSpeed;
            // The Forward filter stops adding influence once the current speed reaches twice
            // Controller.Speed, for example 20 when Speed is 10. The check happens before the
            // increment, so one frame can overshoot the cap.
            _maximalSpeed = 2f * Controller.Speed;

            _currentStandDelay = 0f;
        }

        public void NotifiyCharacterOutOfTrap()
        {
            _runOutEvent = true;
        }

        private void DecreasingFilter(float speed)
        {
            _influence -= this.OvercomeAcceleration * Time.deltaTime;
            // The influence is clamped at -_normalSpeed, so the total speed bottoms out at zero.
            // For example, a normal speed of 8 with OvercomeAcceleration 4 reaches zero after 2
            // seconds. From then on the stand delay counts up, and the filter switches to
            // IncreasingFilter once the delay exceeds TrapHaltDuration.
            if (_influence < -_normalSpeed)
            {
                _influence = -_normalSpeed;
                _currentStandDelay += Time.deltaTime;
                if (_currentStandDelay > this.TrapHaltDuration)
                {
                    _multFilter = IncreasingFilter;
                }
            }

            if (_runOutEvent)
            {
                _multFilter = RunOutFilter;
            }
        }

        private void IncreasingFilter(float speed)
        {
            // Recovers at one tenth of OvercomeAcceleration and is capped above at
            // MaxOvercomeSpeed, with no lower bound.
            _influence = Mathf.Clamp(_influence + this.OvercomeAcceleration * 0.1f * Time.deltaTime, float.MinValue, this.MaxOvercomeSpeed);

            if (_runOutEvent)
            {
                _multFilter = RunOutFilter;
            }
        }

        private void RunOutFilter(float speed)
        {
            // Moves the influence toward zero by TakeOffDecceleration, and the sign flip on
            // crossing zero ends the trap. For example, -0.5 with a deceleration of 10 and a 0.1 s
            // frame becomes +0.5, so it is reset to 0 and finalized. Mathf.Sign(0) returns 1, so
            // an influence that is already zero turns negative and finishes in one frame.
            var sign = Mathf.Sign(_influence);
            _influence -= this.TakeOffDecceleration * sign * Time.deltaTime;
            if (!Mathf.Approximately(sign, Mathf.Sign(_influence)))
            {
                FinalizationPending = true;
                _influence = 0f;
            }
        }

        private void AcceleratingFilter(float speed)
        {
            if (Controller.SpeedRegulator.CurrentSpeed < _maximalSpeed)
            {
                _influence += this.OvercomeAcceleration * Time.deltaTime;
            }

            if (_runOutEvent)
            {
                _multFilter = RunOutFilter;
            }
        }

        internal override void Update(float speed)
        {
            // Step and position are cleared first so the relay reports no motion when none of the
            // three controllers is active. When several are active, the later checks win:
            // UltimateFlightTrack over Turn over Straight.
            _relay.Step = Vector3.zero;
            _relay.RunnerPosition = Vector3.zero;
            
            if (Controller.Straight.IsActive)
            {
                _relay.Step = Controller.Straight.Trajectory.Step;
                _relay.RunnerPosition = Controller.Straight.Trajectory.RunnerPosition;
            }

            if (Controller.Turn.IsActive)
            {
                _relay.Step = Controller.Turn.Trajectory.Step;
                _relay.RunnerPosition = Controller.Turn.Trajectory.RunnerPosition;
            }

            if (Controller.UltimateFlightTrack.IsActive)
            {
                _relay.Step = Controller.UltimateFlightTrack.Trajectory.Step;
                _relay.RunnerPosition = Controller.UltimateFlightTrack.Trajectory.RunnerPosition;
            }

            // During jumps and tumbles the filter does not run and speed is not written, so the
            // influence and the stand delay stay frozen until the move ends.
            if (Controller.JumpIn.IsActive)
            {
                return;
            }

            if (Controller.JumpOut.IsActive)
            {
                return;
            }

            if (Controller.TumbleIn.IsActive)
            {
                return;
            }

            if (Controller.TumbleOut.IsActive)
            {
                return;
            }

            _multFilter.Invoke(speed);
            Controller.SpeedRegulator.CurrentSpeed = _normalSpeed + _influence;
            Controller.SpeedRegulator.TargetSpeed = _normalSpeed + _influence;
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override void ForceRemove()
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            return !Equals(controller);
        }
    }
}
