/*
 * Shield rush: the same front-mounted kinematic plate as the block ultimate, plus a damage filter
 * and effect immunity while it runs. Start installs ModifyDamageOverride in _modifyDamage, enables
 * the fire-extinguish effect and blocks burning and electroshock effects. OnControllerDone
 * destroys the plate, starts the cooldown, restores ModifyDamageBase and releases the two blocked
 * effects. ModifyDamage, called from outside, dispatches through _modifyDamage and uses the base
 * rule while nothing is installed.
 */
using System.Collections.Generic;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Traps;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    using Client.Character;

    [System.Serializable]
    public sealed class ShieldRushUltimate : UltimatesBase
    {
        #region Attributes
        public float CoolDownTime = 3;
        /// <summary>
        /// Trap types whose damage the rush cancels; types not listed still hurt while the rush is
        /// active.
        /// </summary>
        public List<TrapType> IgnoredTraps = new List<TrapType> { TrapType.Ballista, TrapType.BallistaMissle, TrapType.Coals, TrapType.DiscthrowerMissle, TrapType.Discthrower, TrapType.Electroshockers, TrapType.Flametower, TrapType.Floormines, TrapType.Hiddenarrows, TrapType.Hiddenspikes, TrapType.Threadmill, TrapType.Wallmines };

        private UltimateInfluenceActorBox _actor;
        private UnitController _controller;
        private CustomModifyDamage _modifyDamage;
        #endregion

        public ShieldRushUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            if(IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                // On a refused start outside an active rush, damage handling falls back to the base rule.
                if (_modifyDamage != (CustomModifyDamage)ModifyDamageOverride)
                    _modifyDamage = ModifyDamageBase;
                // Delegate equality compares method and target, so an override installed by a
                // running rush is left in place.
                return false;
            }

            Enabled = true;


            GameObject gameObject = new GameObject("ShieldUltimate");
            _actor = gameObject.AddComponent<UltimateInfluenceActorBox>();
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;

            var size = new Vector3(2, 2, 0.15f);
            (_actor.GetComponent<Collider>() as BoxCollider).size = size;

            _actor.rigidbody.mass = 1f;
            _actor.rigidbody.drag = 0f;
            _actor.rigidbody.angularDrag = 0.05f;
            _actor.rigidbody.useGravity = false;
            _actor.rigidbody.isKinematic = true;
            _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
            _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

            _actor.Size = new Rect(0, 0, size.x, size.y);

            _actor.transform.parent = controller.transform;
            _actor.transform.localPosition = new Vector3(0, 1.4f, 0.9f);

            gameObject.transform.rotation = controller.transform.rotation;

            controller.BeginExclusiveController(controller.Straight, TrackingController);
            controller.BeginParallelController(TrackingController, controller.Fall);
            _controller = controller;

            // From here until OnControllerDone, damage goes through the trap-type filter.
            _modifyDamage = ModifyDamageOverride;
            _controller.EffectSettings.FireExtinguish.Enable(_controller);
            _controller.Effects.Block<BurningEffect>(true);
            _controller.Effects.Block<ElectroshockerEffect>(true);

            return true;
        }


        #region Overrides
        protected override void Update()
        {


        }
        
        private int ModifyDamageBase(int damage, IDestructableTrap incident)
        {
            return base.ModifyDamage(damage, incident);
        }
        /// <summary>
        /// Damage passes through only for a known trap whose type is not in IgnoredTraps. A null
        /// incident, a missing catalog entry or an ignored type gives 0, so with the default list a
        /// Ballista hit yields 0.
        /// </summary>
        private int ModifyDamageOverride(int damage, IDestructableTrap incident)
        {
            if (incident != null)
            {
                var trapContainer = ReferenceDataScenario.Instance.GetTrapsCatalogItem(incident.CatalogId);
                if (trapContainer != null)
                {
                    var trapType = trapContainer.TrapContainer.TrapType;
                    if (!IgnoredTraps.Contains(trapType))
                    {
                        return damage;
                    }
                }
            }
            return 0;
        }

        internal override int ModifyDamage(int damage, IDestructableTrap incident)
        {
            // _modifyDamage is null until Start or a refused start first assigns it, and the base
            // rule applies meanwhile.
            return _modifyDamage == null ? ModifyDamageBase(damage,incident) : _modifyDamage(damage, incident);
        }


        private void OnCollision(Collider otherCollider)
        {
        }

        public override void OnControllerDone()
        {
            GameObject.Destroy(_actor.gameObject);
            SetCoolingDown(CoolDownTime);
            // Back to the base rule; the burning and electroshock blocks set in Start are lifted
            // next.
            _modifyDamage = ModifyDamageBase;
            _controller.Effects.Release<BurningEffect>();
            _controller.Effects.Release<ElectroshockerEffect>();
        }

        /// <summary>
        /// Reports the plain CoolDownTime as the total cooldown.
        /// </summary>
        internal override float GetUltimateTotalCooldownTime
        {
            get
            {
                return CoolDownTime;
            }
        }
        #endregion

        #region Impplementation
        #endregion


    }
}
