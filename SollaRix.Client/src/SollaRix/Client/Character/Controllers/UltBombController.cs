/*
 * Holds the character in the idle animation for AnimationDelayTime seconds of smoothed time during
 * a bomb ultimate. It then notifies the ultimate, returns to the run animation and hands over to
 * Straight. The trajectory has the same start and end and only faces toward the target, so the
 * character does not travel.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    using SollaRix.Services;

    [Serializable]
    public class UltBombController : TrackingController
    {
        public float AnimationDelayTime = 1f;

        private float _temporalTimeMeasusre;

        protected override bool IsControlerComplete
        {
            get
            {
                // Strictly greater, so the time accumulated must pass the delay rather than just
                // reach it.
                return _temporalTimeMeasusre > AnimationDelayTime;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }

            IsActive = true;

            var start = ProjectToZeroLevel(Controller.transform.position);
            _trajectory.Reset(start, (Controller.TargetPosition - Controller.transform.position).normalized, start, Vector3.zero, ZeroLevelPlane);
            TranslationMask = Vector3.one;
            RotationDirectionMask = Vector3.one;

            Controller.AnimatorController.SetState(AnimatorController.States.Idle);
            NextExecutingController = Controller.Straight;

            _temporalTimeMeasusre = 0f;
        }

        internal override void Update(float speed)
        {
            if (IsControlerComplete)
            {
                FinalizationPending = true;
                Controller.ChampionUltimate.OnControllerDone();
                Controller.AnimatorController.SetState(AnimatorController.States.Run);
            }

            // The timer advances after the check, so completion is seen one frame after the delay
            // is passed. With a delay of 1 and 0.4 s frames, the timer reads 0.4, 0.8, then 1.2,
            // and the fourth Update finalizes.
            _temporalTimeMeasusre += SmoothedDeltaTime;
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Besides itself, this also excludes whatever JumpIn or Turn does not treat as
            // independent.
            return !Equals(controller) && Controller.JumpIn.IsIndependantFromController(controller) && Controller.Turn.IsIndependantFromController(controller);
        }

        internal override void ForceRemove()
        {
        }
    }
}
