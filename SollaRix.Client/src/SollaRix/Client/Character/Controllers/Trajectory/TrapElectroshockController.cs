/*
 * Plays an electroshock trap on the character. Start raises StartedEffect, ends any enabled
 * champion ultimate, sets both current and target speed to the common speed, holds the trajectory
 * at the current position and switches the animator to the electroshock-in state. Update waits for
 * the animator to report completion, then raises EndedEffect and requests finalization, with
 * Straight set to run next.
 */
namespace SollaRix.Client.Character.Controllers.Trajectory
{
    using System;

    using UnityEngine;

    using SollaRix.Client.Extensions;

    [Serializable]
    public sealed class TrapElectroshockController : TrackingController
    {
        public event Action StartedEffect = () =>
        {
        };

        public event Action EndedEffect = () =>
        {
        };

        protected override bool IsControlerComplete
        {
            get
            {
                return Controller.AnimatorController.IsComplete;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            // StartedEffect is raised before any state is reset, so handlers see the character as
            // it was when the trap hit.
            this.StartedEffect.SafeInvoke();
            if (_trajectory == null)
            {
                _trajectory = new ForwardTrajectory();
            }

            if (Controller.ChampionUltimate.IsEnabled)
            {
                Controller.ChampionUltimate.OnControllerDone();
            }

            IsActive = true;

            Controller.SpeedRegulator.CurrentSpeed = Controller.Settings.CommonSpeed;
            Controller.SpeedRegulator.TargetSpeed = Controller.Settings.CommonSpeed;

            Vector3 position = Controller.transform.position;
            // Start and end are both the current position and both tangents are zero, so the
            // trajectory keeps the character in place instead of moving it.
            _trajectory.Reset(position, Vector3.zero, position, Vector3.zero, ZeroLevelPlane, previous);

            RotationDirectionMask = Vector3.one;
            // Translation is limited to the forward and right axes, so vertical movement from the
            // trajectory is masked out.
            TranslationMask = Vector3.forward + Vector3.right;

            NextExecutingController = Controller.Straight;
            Controller.SetColliderSize(false);
            Controller.AnimatorController.SetState(AnimatorController.States.ElectroshockIn);
        }

        internal override void Update(float speed)
        {
            if (IsControlerComplete)
            {
                this.EndedEffect.SafeInvoke();
                FinalizationPending = true;
            }
        }
        internal override void ProcessInput(Command command)
        {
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
