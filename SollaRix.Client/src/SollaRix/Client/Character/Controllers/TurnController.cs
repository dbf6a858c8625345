/*
 * Follows a turn at a junction. Start selects the pointer closest to the current movement
 * direction. It then builds a curve from the ground-projected position through the target
 * position, with tangents of length TurnTangentsMult. Update advances the curve by speed, adds the
 * flat step to DistanceTraveled and banks the animator from the trajectory's angular factor,
 * resetting the tilt when the turn ends. An up command starts a jump in parallel with the turn,
 * and a down command starts a tumble.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    [Serializable]
    public sealed class TurnController : TrackingController
    {
        public bool DrawGizmos = true;

        public Color GizmoColor = Color.green * 0.7f;

        public float GizmoColorInfluence = 0.5f;

        public float GizmoSize = 1f;

        public float GizmoTimeBeforeDelete = 20f;

        public float TurnTangentsMult = 8f;

        public float TurnEnd = 10f;

        public float TurnStart = 10f;

        // Swipe character reacts to.
        public float TurnSwipeReceiveDist = 16f;

        public float BankingMult = 10f;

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

            Vector3 start = ProjectToZeroLevel(Controller.transform.position);
            Vector3 target = Controller.TargetPosition;
            // Positive when the target is closer than TurnStart, which lengthens the exit. For
            // example, TurnStart 10 with the target 7 away gives 3, for an exit length of 13 with
            // TurnEnd 10.
            float distanceDelta = TurnStart - (target - start).magnitude;

            Controller.SelectPointerClosestToDirection(Controller.transform.rotation * Controller.MovementDirection, 10f);

            Vector3 end = (target) + (ProjectToZeroLevel(Controller.TargetPosition) - target).normalized * (TurnEnd + distanceDelta);
            Vector3 tin = (target - start).normalized * TurnTangentsMult;
            Vector3 tou = (target - end).normalized * TurnTangentsMult;
            Controller.MovementDirection = Vector3.forward;
            RotationDirectionMask = Vector3.one;
            TranslationMask = Vector3.forward + Vector3.right;
            _trajectory.Reset(start, tin, end, tou, ZeroLevelPlane);
            NextExecutingController = Controller.Straight;

            if (DrawGizmos)
            {
                // Debug line showing the swipe-receive distance along the direction from the
                // target back to the start, kept for GizmoTimeBeforeDelete seconds.
                Debug.DrawLine(((start - target).normalized) * TurnSwipeReceiveDist, ((start - target).normalized) * TurnSwipeReceiveDist + ZeroLevelPlane.normal, GizmoColor, GizmoTimeBeforeDelete);
            }
        }

        internal override void Update(float speed)
        {
            _trajectory.Evaluate(speed, SmoothedDeltaTime);
            Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;

            if (_trajectory.IsComplete)
            {
                FinalizationPending = true;
                Controller.AnimatorController.Tilting(0f);
            }
            else
            {
                // The side of the plane that the cross product falls on picks the tilt sign, so
                // left and right turns bank opposite ways. The tilt amount is the angular factor
                // times BankingMult, clamped to 0..1: for example 0.05 × 10 gives 0.5.
                var currentNormal = Vector3.Cross(Controller.transform.forward, _trajectory.AngularFactor);

                if (ZeroLevelPlane.GetSide(currentNormal))
                {
                    Controller.AnimatorController.Tilting(Mathf.Clamp(_trajectory.AngularFactor.magnitude * BankingMult, 0f, 1f));
                }
                else
                {
                    Controller.AnimatorController.Tilting(-Mathf.Clamp(_trajectory.AngularFactor.magnitude * BankingMult, 0f, 1f));
                }

                if (DrawGizmos)
                {
                    Debug.DrawLine(Controller.transform.position, Controller.transform.position + _trajectory.AngularFactor.normalized * Mathf.Clamp01(_trajectory.AngularFactor.magnitude * BankingMult), Color.Lerp(GizmoColor, Color.cyan, GizmoColorInfluence), GizmoTimeBeforeDelete);
                }
            }
        }

        internal override void ProcessInput(Command command)
        {
            if (Command.IsUp(command))
            {
                // The jump is started alongside this turn, which is passed as the first argument,
                // while the tumble passes null.
                Controller.BeginParallelController(this, Controller.JumpIn);
            }

            if (Command.IsDown(command))
            {
                Controller.BeginParallelController(null, Controller.TumbleIn);
            }
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            return !Equals(controller);
        }

        internal override void ForceRemove()
        {
        }
    }
}
