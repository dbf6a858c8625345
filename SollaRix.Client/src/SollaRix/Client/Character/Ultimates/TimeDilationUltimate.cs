/*
 * Time dilation ultimate: once its tracking controller finishes, game time slows to
 * TimeScaleFactor for ActionTime seconds, and then a coroutine restores normal speed. Start only
 * takes exclusive control and stores the end point from the last pointer ahead.
 */
using System.Collections;
using SollaRix.Client.Mechanics;
using SollaRix.Client.Mechanics.TrapControllers;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class TimeDilationUltimate : UltimatesBase
    {
        #region Attributes
        public float ActionTime = 5;
        public float TimeScaleFactor = .5f;
        public float CoolDownTime = 5;
        #endregion

        public TimeDilationUltimate() : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            if(IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            Enabled = true;
            controller.BeginExclusiveController(controller.Straight, TrackingController);
            var locks = controller.CollectPointersAhead();
            TargetPosition = controller.PointerPosition(locks[locks.Length - 1]);

            return true;
        }

        #region Overrides
        protected override void Update()
        {

        }

        public override void OnControllerDone()
        {
            // WaitForSeconds counts scaled time, so at 0.5 the 5-second wait lasts about 10 real
            // seconds.
            Time.timeScale = TimeScaleFactor;
            GameLogic.Instance.AddCoroutine(SetNormalTimeScale(ActionTime));
            // The cooldown adds twice ActionTime; with the defaults that is 5 + 2 × 5 = 15.
            SetCoolingDown(CoolDownTime + 2 * ActionTime);
        }
        #endregion

        #region Impplementation
        System.Collections.IEnumerator SetNormalTimeScale(float time)
        {
            yield return new WaitForSeconds(time);
            // Resets to 1, not to whatever scale was set before.
            Time.timeScale = 1;
        }
        #endregion


    }
}
