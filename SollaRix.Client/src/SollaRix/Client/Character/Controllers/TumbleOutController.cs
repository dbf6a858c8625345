/*
 * Finishes a tumble begun by TumbleIn. The curve runs from the current position to a ground point
 * lying the remaining (1 - TumbleInPhase) share of the tumble distance toward the target.
 * TumbleIn's ice distance and correction factor are reused so both halves match. When the curve
 * completes, or an ultimate other than invisibility is enabled, Update restores the run animation
 * and the normal collider, turns off fire extinguishing and finalizes with no next controller.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    [Serializable]
    public sealed class TumbleOutController : TrackingController
    {
        public float TotalTumbleDistance = 11f;

        public float TumbleInPhase = 0.5f;

        public bool DrawGizmos = true;

        public Color GizmoColor = Color.blue;

        public float GizmoColorInfluence = 0.5f;

        public float GizmoSize = 1f;

        public float GizmoTimeBeforeDelete = 20f;

        protected override bool IsControlerComplete
        {
            get
            {
                return _trajectory.IsComplete;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }

            IsActive = true;

            Vector3 position = Controller.transform.position;
            Vector3 direction = (ProjectToZeroLevel(Controller.TargetPosition) - ProjectToZeroLevel(position)).normalized;
            // With the defaults (distance 11, phase 0.5, no ice) the end lies 5.5 units ahead. On
            // ice it lies (11 + 30) × 0.5 = 20.5 units ahead.
            Vector3 start = ProjectToZeroLevel(position) + direction * (TotalTumbleDistance + Controller.TumbleIn.AdditionalDistance) * (1f - TumbleInPhase);
            Vector3 tin = direction;
            // The curve leaves along the target direction and its out-tangent is the reverse of
            // that direction.
            Vector3 tou = -direction;

            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.up;
            _trajectory.Reset(position, tin, start, tou, ZeroLevelPlane, previous);
            NextExecutingController = null;

            Controller.SetColliderSize(true);
            Controller.AnimatorController.SetState(AnimatorController.States.TumbleOut);
        }

        internal override void Update(float speed)
        {
            speed = UpdateSpeed(speed);
            // Uses TumbleIn's CorrectionFactor rather than its own, so the out-half advances at
            // the rate computed when the tumble began.
            _trajectory.Evaluate(SmoothedDeltaTime * Controller.TumbleIn.CorrectionFactor);

            if (_trajectory.IsComplete || !(Controller.ChampionUltimate is Ultimates.InvisibilityUltimate) && Controller.ChampionUltimate.IsEnabled)
            {
                Controller.AnimatorController.SetState(AnimatorController.States.Run);
                FinalizationPending = true;
                Controller.SetColliderSize(false);
                Controller.EffectSettings.FireExtinguish.Disable(Controller);
            }
        }

        private float UpdateSpeed(float speed)
        {
            var step = _trajectory.ZeroLevelStep.normalized * speed;

            float dot = Vector3.Dot(step.normalized, _trajectory.Step.normalized);
            float newSpeed = dot == 0f ? speed : speed / dot;

            return newSpeed;
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Besides itself, this also excludes whatever Fall does not treat as independent.
            return !Equals(controller) && Controller.Fall.IsIndependantFromController(controller);
        }

        internal override void ForceRemove()
        {
        }
    }
}
