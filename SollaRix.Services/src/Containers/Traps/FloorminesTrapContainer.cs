/*
 * Holds the floormines trap's two design values, damage and defence rating factor. It is a
 * protobuf-net contract that serializes public members implicitly and leaves the fixed TrapType
 * off the wire.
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
    public class FloorminesTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Floormines;
        #endregion

        #region Fields

        /// <summary>
        /// Shares exactly this field set with WallminesTrapContainer; only TrapType differs.
        /// </summary>
        [DesignField]
        public int Damage;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
