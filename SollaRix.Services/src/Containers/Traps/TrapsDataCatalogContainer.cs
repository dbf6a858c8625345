/*
 * Wraps the trap design catalog in one protobuf-net message: an array of entries plus the debug
 * message and operation result.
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
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class TrapsDataCatalogContainer : IContainer
    {
        #region Implementation of IContainer

        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// protobuf-net writes nothing for an empty array, so a deserialized catalog with no
        /// entries may come back with Entries null rather than empty.
        /// </summary>
        public TrapsDataCatalogEntryContainer[] Entries { get; set; }
        #endregion
    }
}
