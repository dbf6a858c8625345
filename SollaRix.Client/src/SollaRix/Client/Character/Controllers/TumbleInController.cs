/*
 * Starts a tumble. The curve runs from a point raised TumbleInPhase above the ground-projected
 * position to a ground point TumbleInPhase of the total tumble distance toward the target. When
 * the character stands in range of a freezed path, the distance is lengthened by
 * SlideIceDistanceDelta. Start also plays the tumble sound and puts out a burning effect. Update
 * advances the curve by smoothed time scaled by CorrectionFactor and hands over to TumbleOut.
 * TumbleOut reads AdditionalDistance and CorrectionFactor from here to cover the rest of the
 * tumble at the same rate.
 */
namespace SollaRix.Client.Character.Controllers
{
    using SollaRix.Client.Mechanics.TrapEffects.General;

    using System;

    using UnityEngine;

    using SollaRix.Client.UI;

    [Serializable]
    public sealed class TumbleInController : TrackingController
    {
        public float TotalTumbleDistance = 11f;

        public float TumbleInPhase = 0.5f;

        public bool DrawGizmos = true;

        public Color GizmoColor = Color.blue;

        public float GizmoColorInfluence = 0.5f;

        public float GizmoSize = 1f;

        public float GizmoTimeBeforeDelete = 20f;

        public float TumbleTangentInSlopeMult = 1f;

        public float TumbleTangentOutMult = 1f;

        /// <summary>
        /// Extra tumble length for ice. It is reset at each Start and read by TumbleOut so both
        /// halves use the same total distance.
        /// </summary>
        internal float AdditionalDistance;

        internal float SlideIceDistanceDelta = 30f;

        public float CorrectionFactor = 1f;

        private bool _isInCorrectAnimationState;

        protected override bool IsControlerComplete
        {
            get
            {
                return _trajectory.IsComplete;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            MusicManager.PlayCharacterTumbleSound();

            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }

            IsActive = true;

            AdditionalDistance = 0f;

            int pathIndex = Controller.UnderEffectPaths.FindIndex((path) => path.Effect == PathUnderEffect.EffectType.Freezed && path.IsInFreezedRange(Controller));
            if (pathIndex != -1)
            {
                AdditionalDistance = SlideIceDistanceDelta;
            }

            // CorrectionFactor is speed over total distance. For example, speed 22 over 11 gives
            // 2, doubling the time passed to Evaluate. On ice, 11 + 30 = 41 and the same speed
            // gives about 0.54.
            CorrectionFactor = Controller.Speed / (TotalTumbleDistance + AdditionalDistance);

            // ts is the offset from the character to the zero-level plane; it is zero when the
            // character is on the ground.
            Vector3 ts = ProjectToZeroLevel(Controller.transform.position) - Controller.transform.position;
            Vector3 reg = ProjectToZeroLevel(Controller.transform.position) + TumbleInPhase * Vector3.up;
            Vector3 sis = ProjectToZeroLevel(Controller.TargetPosition - reg).normalized;
            Vector3 end = ProjectToZeroLevel(reg) + sis * (TotalTumbleDistance + AdditionalDistance) * TumbleInPhase;
            // The in-tangent blends the flat direction toward straight down by
            // TumbleTangentInSlopeMult. At the default of 1 it points straight down.
            Vector3 tin = Vector3.Lerp(sis, Vector3.down, TumbleTangentInSlopeMult).normalized;

            // tayo is tin's component along ts. On the ground the tangent falls back to the flat
            // direction. Otherwise, if that component is longer than ts, tin is scaled by the
            // ratio of squared lengths: a ts length of 0.5 against a projected length of 1 scales
            // tin by 0.25.
            Vector3 tayo = Vector3.Project(tin, ts);
            if (ts.sqrMagnitude == 0f)
            {
                tin = sis;
            }
            if (ts.sqrMagnitude < tayo.sqrMagnitude)
            {
                tin *= (ts.sqrMagnitude) / (tayo.sqrMagnitude);
            }
            Vector3 tou = ProjectToZeroLevel(reg - end).normalized * TumbleTangentOutMult;

            RotationDirectionMask = Vector3.zero;
            TranslationMask = Vector3.up;
            _trajectory.Reset(reg, tin, end, tou, ZeroLevelPlane, previous);

            NextExecutingController = Controller.TumbleOut;
            Controller.SetColliderSize(true);

            _isInCorrectAnimationState = false;
            // TumbleIn is only set when the character is off the ground and JumpOut is not active;
            // in every case Update later switches to TumbleOn.
            if (!Mathf.Approximately(ZeroLevelPlane.GetDistanceToPoint(Controller.transform.position), 0f) && !Controller.JumpOut.IsActive)
            {
                Controller.AnimatorController.SetState(AnimatorController.States.TumbleIn);
            }

            if (Controller.Effects.Have<BurningEffect>())
            {
                Controller.EffectSettings.FireExtinguish.Enable(Controller);
                Controller.Effects.Discard<BurningEffect>();
            }
        }

        internal override void Update(float speed)
        {
            if (!_isInCorrectAnimationState)
            {
                // TumbleOn is set once, when the runner first drops below a height of 0.5.
                if (Trajectory.RunnerPosition.y < 0.5f)
                {
                    Controller.AnimatorController.SetState(AnimatorController.States.TumbleOn);
                    _isInCorrectAnimationState = true;
                }
            }
            speed = UpdateSpeed(speed);
            _trajectory.Evaluate(SmoothedDeltaTime * CorrectionFactor);

            // && binds tighter than ||, so the move ends when the curve completes or when any
            // enabled ultimate other than invisibility is running.
            if (_trajectory.IsComplete || !(Controller.ChampionUltimate is Ultimates.InvisibilityUltimate) && Controller.ChampionUltimate.IsEnabled)
            {
                FinalizationPending = true;
            }
        }

        private float UpdateSpeed(float speed)
        {
            var step = _trajectory.ZeroLevelStep.normalized * speed;

            float dot = Vector3.Dot(step.normalized, _trajectory.Step.normalized);
            // Divides by the cosine between the flat step and the full step, so speed rises along
            // a slope. A dot of 0.8 turns 10 into 12.5, and a zero dot leaves speed unchanged.
            float newSpeed = dot == 0f ? speed : speed / dot;

            return newSpeed;
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            // Another controller counts as independent only if it is not this one, TumbleOut also
            // treats it as independent, and it is neither JumpIn nor JumpOut.
            return !Equals(controller) && Controller.TumbleOut.IsIndependantFromController(controller) && !Controller.JumpIn.Equals(controller) && !Controller.JumpOut.Equals(controller); 
        }

        internal override void ForceRemove()
        {
            // Removing the tumble also deactivates both jump controllers.
            Controller.JumpIn.IsActive = false;
            Controller.JumpOut.IsActive = false;
        }
    }
}
