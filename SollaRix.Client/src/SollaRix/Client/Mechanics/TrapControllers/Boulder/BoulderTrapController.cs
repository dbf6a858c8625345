using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Boulder
{
    /// <summary>
    /// Behavior of boulder trap.
    /// </summary>
    [RequireComponent(typeof(BoxCollider))]
    public sealed class BoulderTrapController : TrapControllerBase
    {
        private BoxCollider _floorCollider;

        #region public props

        /// <summary>
        /// The damage dealt by projectile.
        /// </summary>
        public Int32 Damage;

        /// <summary>
        /// Projectile's fall delay (in seconds).
        /// </summary>
        public Single BoulderFallDelay;

        /// <summary>
        /// Projectile's fall velocity.
        /// </summary>
        public Single BoulderFallVelocity;

        /// <summary>
        /// Projectile's fall stun time (in seconds).
        /// </summary>
        public Single BoulderFallStunTime;

        /// <summary>
        /// Projectile's move delay (in seconds).
        /// </summary>
        public Single BoulderMoveDelay;

        /// <summary>
        /// Projectile's move speed.
        /// </summary>
        public Single BoulderMoveSpeed;

        /// <summary>
        /// Projectile's move stun time (in seconds).
        /// </summary>
        public Single BoulderMoveStunTime;

        /// <summary>
        /// Projectile controller.
        /// </summary>
        public BoulderController Boulder;

        #endregion

        #region MonoBehaviors lifecycle

        private void Awake()
        {
            // Without a box collider the Boulder link is also skipped, so the boulder's
            // TrapController stays unset.
            _floorCollider = GetComponent<Collider>() as BoxCollider;
            if (_floorCollider == null) return;
            var scaleVector = GameConst.SizeTileVector;
            var sizeVector = _floorCollider.size;
            // Footprint is resized to one tile in x and z; height is kept.
            sizeVector.x = scaleVector.x;
            sizeVector.z = scaleVector.z;
            _floorCollider.size = sizeVector;

            if (!this.Boulder)
            {
                Debug.LogError("Boulder reference missing", this.gameObject);
            }
            else
            {
                // Gives the projectile access to the damage and timing fields above.
                this.Boulder.TrapController = this;
            }
        }

        #endregion

        #region public methods

        public override void ArmTrap()
        {
            if (this.Boulder)
            {
                this.Boulder.ArmTrap();
            }
        }

        #endregion

        #region collision handling implementation

        protected override void DestroyerCollisionEnter(ITrapDestructor otherCollider, Collider source)
        {
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destructor, Collider source)
        {
        }

        #endregion
    }
}
