/*
 * One-shot chain trap. The first UnitController to reach DestroyerCollisionEnter after ArmTrap
 * loses Damage health through its SpeedRegulator and gets a ChainTrapEffect built from the public
 * fields. Later units are ignored until ArmTrap clears _triggered. BoulderController checks this
 * effect's IsDragging to skip its stun.
 */
using System;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.ChainTrap
{
    public sealed class ChainTrapTrapController : TrapControllerBase
    {
        #region public props

        public Single TraceSampleInterval = 0.1f;
        public Int32 Damage;
        public Int32 ChainLength;
        public Single Deceleration;
        public Single RollbackSpeed;
        public Single MinSpeed;

        #endregion

        #region private fields

        private Boolean _triggered;

        #endregion

        #region public methods

        public override void ArmTrap()
        {
            this._triggered = false;
        }

        #endregion

        #region TrapControllerBase implementation

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                UnitController unit = destroyer as UnitController;
                if (unit != null)
                {
                    if (this._triggered)
                    {
                        return;
                    }

                    unit.SpeedRegulator.UpdateHealth(-this.Damage, this);

                    ChainTrapEffect chainEffect = unit.Effects.Create<ChainTrapEffect>(true);
                    // Chain length is given in tiles, e.g. 3 tiles with a tile depth of 2 gives 6
                    // world units.
                    chainEffect.ChainLength = this.ChainLength * GameConst.SizeTileVector.z;
                    chainEffect.Deceleration = this.Deceleration;
                    chainEffect.RollbackSpeed = this.RollbackSpeed;
                    // A negative MinSpeed is clamped to zero.
                    chainEffect.MinSpeed = this.MinSpeed < 0 ? 0 : this.MinSpeed;
                    chainEffect.TraceSampleInterval = this.TraceSampleInterval;
                    unit.Effects.Apply(chainEffect);
                    this._triggered = true;
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }

        #endregion
    }
}
