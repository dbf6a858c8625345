/*
 * Carries the flametower trap's design values for protobuf-net. Unlike the other trap containers
 * here, it splits the defence rating factor into a base value and a per-tick value.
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
    public class FlametowerTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Flametower;
        #endregion

        #region Fields

        [DesignField] public int Damage;

        /// <summary>
        /// Step duration, step damage and step count are stored as three independent values, and
        /// the class derives nothing from them.
        /// </summary>
        [DesignField] public float InfluenceStepDuration;

        [DesignField] public int InfluenceStepDamage;

        [DesignField] public int InfluenceStepsTotal;

        /// <summary>
        /// These two factors replace the single DefenceRatingFactor that the other trap containers
        /// carry. Code that reads that field from other traps has no same-named field here.
        /// </summary>
        [DesignField] public float DefenceRatingFactorBase;

        [DesignField] public float DefenceRatingFactorByTick;
        #endregion
    }
}
