/*
 * Describes buildings already placed. TbBuiltContainer holds one building's server and client ids,
 * its type, resource type and amount, grid position and rotation. TBBuiltListContainer bundles an
 * array of them with one debug message and operation result. protobuf-net serializes both from all
 * their public members.
 */
using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

using System;

namespace SollaRix.Services.Containers.TowerBuildings.Completed
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TbBuiltContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TbBuiltContainer()
        { }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// One building carries two ids, a server one and a client one. Nothing in this class ties
        /// them together.
        /// </summary>
        public int TowerBuildingServerId { get; set; }
        public int TowerBuildingClientId { get; set; }
        public TbTypes TbType { get; set; }
        public ResourceTypes ResourceType { get; set; }
        public int Amount { get; set; }
        public IntVector2 Position { get; set; }
        /// <summary>
        /// A single byte, so rotation values range from 0 to 255.
        /// </summary>
        public byte Rotation { get; set; }
    }

    /// <summary>
    /// Комплект построек
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TBBuiltListContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TBBuiltListContainer()
        { }


        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// The constructor does not create this array, so it stays null until it is assigned or
        /// deserialized.
        /// </summary>
        public TbBuiltContainer[] TbBuiltContainers { get; set; }

    }
}
