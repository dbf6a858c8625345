/*
 * Carries the design values for the ballista missile trap as a protobuf-net contract. Every public
 * field and property is serialized implicitly. The trap type is computed and fixed to
 * BallistaMissle.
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
    public class BallistaMissileContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        /// <summary>
        /// Excluded from serialization. The value is constant for this class, so the concrete type
        /// alone tells a reader which trap this is.
        /// </summary>
        [ProtoIgnore]
        public TrapType TrapType => TrapType.BallistaMissle;
        #endregion

        #region Fields


        [DesignField] public int Damage;

        [DesignField] public float Speed;

        [DesignField] public float MaxDistance;

        [DesignField] public float DefenceRatingFactor;
        #endregion
    }
}
