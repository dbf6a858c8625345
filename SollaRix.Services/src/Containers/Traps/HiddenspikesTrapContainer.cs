/*
 * Carries the Hiddenspikes trap's design values: a damage figure, an activation distance, two
 * timings and a defence rating factor. It is a protobuf-net contract with implicit public members
 * and a fixed, unserialized TrapType.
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
    public class HiddenspikesTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Hiddenspikes;
        #endregion

        #region Fields

        [DesignField]
        public int Damage;

        /// <summary>
        /// The same four Spikes-related fields appear under the same names and types in
        /// HiddenarrowsTrapContainer.
        /// </summary>
        [DesignField] public float SpikesActivationDistance;

        [DesignField]
        public float SpikesPopupDelay;

        [DesignField]
        public float SpikesArmedDuration;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
