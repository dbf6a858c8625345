/*
 * Packages the electroshockers trap's design values for implicit protobuf-net serialization: one
 * damage figure, four duration timings and a defence rating factor. The trap type is fixed in
 * code.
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
    public class ElectroshockersTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Electroshockers;
        #endregion

        #region Fields


        [DesignField] public int Damage;

        /// <summary>
        /// The three electrode durations and ShokingDuration are independent floats. The class
        /// imposes no ordering, sign or range on them.
        /// </summary>
        [DesignField] public float ElectrodeMoveInDuration;

        [DesignField] public float ElectrodeMoveOutDuration;

        [DesignField] public float ElectrodeEdgeHaltingDuration;

        [DesignField] public float ShokingDuration;

        [DesignField] public float DefenceRatingFactor;
        #endregion
    }
}
