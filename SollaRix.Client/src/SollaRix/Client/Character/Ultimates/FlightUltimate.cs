/*
 * Flight ultimate that runs TrackingController exclusively for at most MaxTimeDuration seconds,
 * and lets a second Start during the flight end it early. A coroutine on the unit enforces the
 * time limit. An early exit stops that coroutine, runs Fall in parallel with the tracking
 * controller and marks it for finalization. The cooldown begins in OnControllerDone, not at Start.
 */
using SollaRix.Client.Character.Controllers;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class FlightUltimate : UltimatesBase
    {
        #region Attributes
        public float MaxTimeDuration = 20;
        public float CoolDownTime = 3f;
        #endregion

        private Coroutine _timerRoutine;

        public FlightUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            // Second press while flying takes the early-exit path, which skips the cooldown and
            // independence checks below and always reports success.
            if (TrackingController.IsActive)
            {
                if (_timerRoutine != null)
                {
                    controller.StopCoroutine(_timerRoutine);
                    _timerRoutine = null;
                }
                controller.BeginParallelController(TrackingController, controller.Fall);
                TrackingController.FinalizationPending = true;
                return true;
            }

            if (IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            Enabled = true;
            controller.BeginExclusiveController(controller.Straight, TrackingController);
            // The timer forces an interrupt after MaxTimeDuration. It assumes TrackingController
            // is an UltFlightController. A flight that ended without the early-exit press leaves
            // its timer running, so it is stopped here.
            if (_timerRoutine != null)
            {
                controller.StopCoroutine(_timerRoutine);
            }
            _timerRoutine = controller.StartCoroutine(Timer());

            return true;
        }

        /// <summary>
        /// Waits MaxTimeDuration (20 by default) seconds of scaled game time, then interrupts the
        /// flight controller.
        /// </summary>
        private System.Collections.IEnumerator Timer()
        {
            yield return new WaitForSeconds(MaxTimeDuration);
            (this.TrackingController as UltFlightController).Interupt();
        }
        #region Overrides
        protected override void Update()
        {


        }

        public override void OnControllerDone()
        {
            SetCoolingDown(CoolDownTime);
        }
        #endregion

        #region Impplementation
        #endregion


    }
}
