/*
 * Describes one catalog row: an id, a level and a tower building id, paired with that trap's
 * design container. It uses explicit protobuf-net tags 1 to 6, so the wire layout does not depend
 * on member names.
 */
#region usings

using ProtoBuf;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

#endregion

namespace SollaRix.Services.Containers.Traps
{
    [System.Serializable]
    [ProtoContract()]
    public sealed class TrapsDataCatalogEntryContainer :  IContainer
    {
        #region Fields

        [ProtoMember(1)]
        public int Id;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int TowerBuildingId;

        /// <summary>
        /// DynamicType makes protobuf-net write type information with the value. When read back,
        /// the concrete trap container class, such as CoalsTrapContainer, is recreated behind the
        /// interface.
        /// </summary>
        [ProtoMember(4, DynamicType = true)]
        public ITrapDataContainer TrapContainer;
        #endregion

        #region Implementation of IContainer

        [ProtoMember(5)]
        public string DebugMessage { get;  set; }

        [ProtoMember(6)]
        public OperationResult OpResult { get; set; }
        #endregion
    }
}
