/*
 * Dash ultimate: when started, it takes the tracking controller exclusively, enables the
 * acceleration effect, blocks and discards burning effects, and swaps the damage modifier. While
 * it runs, damage from traps whose catalog type is in IgnoredTraps, and from sources that cannot
 * be identified, becomes zero. OnControllerDone reverses these steps and starts the cooldown.
 * ModifyDamage delegates to whichever function _modifyDamage currently holds.
 */
using System.Collections.Generic;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Services.Containers.Traps;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class DashUltimate : UltimatesBase
    {
        #region PUBLIC PROPERY FIELD

        /// <summary>
        /// Trap types, given as raw enum values, whose damage becomes zero while the dash runs.
        /// </summary>
        public List<TrapType> IgnoredTraps = new List<TrapType>()
        {
            (TrapType)1, (TrapType)2, (TrapType)3, (TrapType)5, (TrapType)4,
            (TrapType)7, (TrapType)8, (TrapType)10, (TrapType)11, (TrapType)12
        };
        public float CoolDownTime = 5;

        #endregion
        private UnitController _unitController;
        /// <summary>
        /// Until the first failed start while not enabled, or the first OnControllerDone, damage
        /// passes through unchanged instead of through the base modifier.
        /// </summary>
        private CustomModifyDamage _modifyDamage = (d, i) => d;

        public DashUltimate()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            if (!IsCoolingDown && controller.IsIndependantFromActive(TrackingController) )
            {
                controller.BeginExclusiveController(controller.Straight, TrackingController);
                Enabled = true;

                controller.EffectSettings.AccelerationEffect.Enable(controller);
                // The controller is kept so OnControllerDone can undo the effect changes on the
                // same unit.
                _unitController = controller;
                _modifyDamage = ModifyDamageOverride;
                // Passing true also discards burning effects that are already running, not only
                // future ones.
                _unitController.Effects.Block<BurningEffect>(true);
                return true;
            }
            // A start that fails while no dash is running resets damage handling to the base behaviour.
            if (!Enabled)
            {
                _modifyDamage = ModifyDamageBase;
            }
            return false;
        }

        protected override void Update()
        {

        }

        private int ModifyDamageBase(int damage, IDestructableTrap incident)
        {
            return base.ModifyDamage(damage, incident);
        }

        #region PRIVATE FIELD

        private int ModifyDamageOverride(int damage, IDestructableTrap incident)
        {
            // Null incident gives 0; a missing catalog entry gives 0; a listed trap type gives 0;
            // any other trap type passes the damage through unchanged.
            if (incident != null)
            {
                TrapsDataCatalogEntryContainer trapCatalogEntry = Network.Scenarios.ReferenceDataScenario.Instance.GetTrapsCatalogItem(incident.CatalogId);
                if (trapCatalogEntry != null)
                {
                    TrapType trap = trapCatalogEntry.TrapContainer.TrapType;
                    if (IgnoredTraps.Contains(trap))
                    {
                        return 0;
                    }
                    else
                    {
                        return damage;
                    }
                }
            }
            return 0;
        }
        #endregion
        internal override int ModifyDamage(int damage, IDestructableTrap incident)
        {
            return _modifyDamage(damage, incident);
        }
        public override void OnControllerDone()
        {
            // This undoes the changes from Start and restores base damage handling, so later
            // damage goes through the base modifier.
            _unitController.EffectSettings.AccelerationEffect.Disable();
            SetCoolingDown(CoolDownTime);
            _unitController.Effects.Release<BurningEffect>();
            _modifyDamage = ModifyDamageBase;
        }
        internal override float GetUltimateTotalCooldownTime
        {
            // The total cooldown reported is the current CoolDownTime value.
            get { return CoolDownTime; }
        }
       
    }
}
