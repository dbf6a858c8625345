/*
 * Describes the Hiddenarrows trap's design values for implicit protobuf-net serialization. Its
 * fields repeat HiddenspikesTrapContainer's, including the Spikes-prefixed timings, and add a
 * ShockDuration.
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
    public class HiddenarrowsTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Hiddenarrows;
        #endregion

        #region Fields


        [DesignField]
        public int Damage;

        /// <summary>
        /// The activation distance, popup delay and armed duration are independent floats, and no
        /// relationship between them is enforced here.
        /// </summary>
        [DesignField] public float SpikesActivationDistance;

        [DesignField]
        public float SpikesPopupDelay;

        [DesignField]
        public float SpikesArmedDuration;

        /// <summary>
        /// The one field this container has beyond HiddenspikesTrapContainer.
        /// </summary>
        [DesignField]
        public float ShockDuration;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
