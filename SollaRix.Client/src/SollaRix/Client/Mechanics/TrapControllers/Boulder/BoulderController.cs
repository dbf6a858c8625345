/*
 * Controls the boulder projectile owned by a BoulderTrapController, which assigns itself to
 * TrapController in its own Awake. Awake records the starting parent and local position, which
 * ArmTrap restores when re-arming. Shoot detaches the boulder and starts the coroutine named by
 * FallCoroutineName. Trigger contacts are forwarded to every TrapControllerBase on the other
 * collider. When a unit destroyer reaches DestroyerCollisionEnter, the boulder damages it, stuns
 * it unless a ChainTrapEffect is dragging it, and counts as spent.
 */
using System;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SollaRix.Client.Mechanics.TrapControllers.Boulder
{
    /// <summary>
    /// Behavior of boulder trap's projectile.
    /// </summary>
    [RequireComponent(typeof(SphereCollider))]
    public sealed class BoulderController : TrapMissileControllerBase
    {
        /// <summary>
        /// Names passed to StartCoroutine; Shoot starts the fall coroutine by this name.
        /// </summary>
        private const String FallCoroutineName = "BoulderFallCoroutine";
        private const String MoveCoroutineName = "BoulderMoveCoroutine";

        #region MonoBehaviors lifecycle

        private void Awake()
        {
            if (this.TrapController == null)
            {
                Debug.LogError("TrapController reference missing", this.gameObject);
            }

            // Saved so ArmTrap can put the boulder back under its original parent after Shoot has
            // detached it.
            this._startParent = this.transform.parent;
            this._startLocalPosition = this.transform.localPosition;

            SphereCollider collider = this.collider as SphereCollider;
            if (collider)
            {
                // Uses only the local scale on z, e.g. a radius of 0.5 with a scale z of 2 gives
                // 1.
                this.Radius = collider.radius*this.transform.localScale.z;
            }
        }
        private void OnEnable()
        {
            // A spent boulder hides again if re-enabled; ArmTrap clears the flag before activating
            // it.
            if (this._destroyed)
            {
                this.gameObject.SetActive(false);
            }
        }

        #endregion

        #region public props

        /// <summary>
        /// Container of non-serializable trap logic parameters.
        /// </summary>
        public BoulderTrapController TrapController;

        /// <summary>
        /// Projectile collider's radius.
        /// </summary>
        public Single Radius { get; private set; }

        /// <summary>
        /// Projectile's move direction.
        /// </summary>
        [HideInInspector]
        public Vector3 MoveDirection;

        #endregion

        #region private fields

        private Transform _startParent;
        private Vector3 _startLocalPosition;
        private Boolean _falling, _moving, _destroyed;

        #endregion

        #region public methods

        public override void ArmTrap()
        {
            this.transform.parent = this._startParent;
            this.transform.localPosition = this._startLocalPosition;
            // Flags are cleared before SetActive(true) so OnEnable does not hide the re-armed
            // boulder.
            this._falling = this._moving = this._destroyed = false;
            this.gameObject.SetActive(true);
        }

        public override void Shoot(Transform launcher)
        {
            // Detached so its motion is no longer relative to the trap.
            this.transform.parent = null;
            this.StartCoroutine(FallCoroutineName);
        }

        #endregion

        #region collision handling implementation
        
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                UnitController unit = destroyer as UnitController;
                if (unit != null)
                {
                    // A spent boulder deals no further damage until re-armed.
                    if (this._destroyed)
                    {
                        return;
                    }

                    var chainEffect = unit.Effects.Find<ChainTrapEffect>();

                    // Falling hit: damage, the freeze effect is removed, a fall stun is applied
                    // unless the unit is chained, and the boulder disappears.
                    if (this._falling)
                    {
                        unit.DealDamage(this.TrapController.Damage);

                        unit.Effects.Discard<FreezeEffect>();
                        // A unit being dragged by a chain trap is not stunned.
                        if (chainEffect == null || !chainEffect.IsDragging)
                        {
                            BoulderStunEffect stunEffect = unit.Effects.Create<BoulderStunEffect>(true);
                            stunEffect.EffectTime = this.TrapController.BoulderFallStunTime;
                            unit.Effects.Apply(stunEffect);
                        }

                        this._destroyed = true;

                        this.gameObject.SetActive(false);
                    }
                    else if (this._moving)
                    {
                        // Moving hit: the same damage with the move stun time; the boulder counts
                        // as spent but stays visible.
                        unit.DealDamage(this.TrapController.Damage);

                        if (chainEffect == null || !chainEffect.IsDragging)
                        {
                            BoulderStunEffect stunEffect = unit.Effects.Create<BoulderStunEffect>(true);
                            stunEffect.EffectTime = this.TrapController.BoulderMoveStunTime;
                            unit.Effects.Apply(stunEffect);
                        }

                        this._destroyed = true;
                    }
                }
            }
        }

        /// <summary>
        /// Do nothing
        /// </summary>
        protected override void DestroyerCollisionExit(ITrapDestructor destructor, Collider source)
        {
            return;
        }

        private void OnTriggerEnter(Collider source)
        {
            // Each TrapControllerBase on the other collider receives this boulder as its
            // destroyer, so each trap decides its own reaction.
            TrapControllerBase[] destroyers = source.GetComponents<TrapControllerBase>();
            for (int ctr = 0, count = destroyers.Length; ctr < count; ++ctr)
            {
                IDestructableTrap destroyer = destroyers[ctr];
                if (destroyer != null)
                {
                    destroyer.DestroyerCollisionEnter(this, source);
                }
            }
        }

        #endregion
    }
}
