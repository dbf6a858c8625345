/*
 * Invisibility ultimate that runs TrackingController in parallel with Straight rather than
 * replacing it, and can be ended from outside through StopUltimate. Stopping goes through
 * OnControllerDone for the cooldown, then asks the current character's invisibility track to
 * finish.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class InvisibilityUltimate : UltimatesBase
    {
        public float CoolDownTime = 15f;

        public InvisibilityUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        #region Overrides
        public override bool Start(UnitController controller)
        {
            if (IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            // Parallel rather than exclusive, so Straight is kept alongside the tracking
            // controller.
            controller.BeginParallelController(controller.Straight, TrackingController);
            Enabled = true;
            return true;
        }

        protected override void Update()
        {
        }

        public override void OnControllerDone()
        {
            // StopUltimate can bring this twice, and the cooldown starts once.
            if (Enabled)
            {
                SetCoolingDown(CoolDownTime);
            }
        }

        public override void StopUltimate()
        {
            // Stops only when the current character's ultimate is an InvisibilityUltimate;
            // otherwise it only logs a warning.
            if (CharacterManager.Character != null && CharacterManager.Character.ChampionUltimate is InvisibilityUltimate)
            {
                OnControllerDone();
                CharacterManager.Character.UltimateInvisibilityTrack.StopInvisibilityCorrectly();
                return;
            }
            Debug.LogWarning("Trying to stop Invisibility Ultimate, but it's not a character's ultimate.");
        }
        #endregion
    }
}
