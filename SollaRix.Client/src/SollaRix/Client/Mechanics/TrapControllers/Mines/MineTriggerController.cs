/*
 * Wraps one trigger collider of a mine field so MinesTrapController can switch it on with ArmTrap
 * and off with Disarm after the field explodes. Awake forces the collider into trigger mode, and
 * ArmTrap checks both references before enabling it.
 */
using UnityEngine;
namespace SollaRix.Client.Mechanics.TrapControllers.Mines
{
    public sealed class MineTriggerController : TrapControllerBase
    {
        public MinesTrapController TrapController;
        public Collider TriggerCollider;
        
        private void Awake()
        {
            if (TrapController==null)
            {
                Debug.LogError("TrapController refence missing", gameObject);
            }
            if (TriggerCollider==null)
            {
                Debug.LogError("TriggerCollider refence missing", gameObject);
                return;
            }
            // Forced to a trigger so objects pass through it and raise trigger events instead of
            // colliding with it.
            TriggerCollider.isTrigger = true;
        }

        public override void ArmTrap()
        {
            if (TrapController == null)
            {
                Debug.LogError("TrapController refence missing", gameObject);
                return;
            }
            if (TriggerCollider == null)
            {
                Debug.LogError("TriggerCollider refence missing", gameObject);
                return;
            }
            TriggerCollider.enabled = true;
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }

        /// <summary>
        /// Called on every trigger by MinesTrapController.Explode, so the spent field stops
        /// reacting until it is armed again.
        /// </summary>
        public void Disarm()
        {
            TriggerCollider.enabled = false;
        }
    }
}
