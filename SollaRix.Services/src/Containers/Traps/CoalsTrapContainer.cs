/*
 * Describes the coals trap's design values as a protobuf-net contract with implicit public
 * members. The damage, cap, period and cooldown figures are plain public fields, and the fixed
 * TrapType is left off the wire.
 */
using ProtoBuf;
using SollaRix.Services.Attributes;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Containers.Traps
{
    #region usings
    #endregion

    [System.Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CoalsTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Coals;
        #endregion


        #region Fields

        [DesignField]
        public int Damage;

        /// <summary>
        /// Stored separately from Damage. Nothing in this class ties the two together or checks
        /// that MaximumDamage is at least Damage.
        /// </summary>
        [DesignField]
        public int MaximumDamage;

        [DesignField]
        public float DamagePeriod;

        [DesignField]
        public float DamageCoolDown;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
