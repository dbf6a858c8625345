/*
 * Holds the Wallmines trap's damage and defence rating factor for implicit protobuf-net
 * serialization. TrapType is fixed in code and excluded from the wire.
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
    public class WallminesTrapContainer : ITrapDataContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Implementation of ITrapDataContainer

        [ProtoIgnore]
        public TrapType TrapType => TrapType.Wallmines;
        #endregion

        #region Fields


        /// <summary>
        /// Same two fields as FloorminesTrapContainer; the concrete class and its TrapType are what
        /// distinguish them.
        /// </summary>
        [DesignField]
        public int Damage;

        [DesignField]
        public float DefenceRatingFactor;
        #endregion
    }
}
