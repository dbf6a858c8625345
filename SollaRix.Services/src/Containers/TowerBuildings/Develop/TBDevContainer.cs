/*
 * Holds one tower building record as a protobuf-serializable IContainer: ids, amount, build times,
 * operation, grid position and rotation.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.TowerBuildings.Develop
{
    /// <summary>
    /// Every public member is serialized without explicit tags, so renaming or adding one can shift
    /// field numbers and break already serialized data.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    [Serializable]
    public class TBDevContainer : IContainer
     {
        /// <summary>
        /// Serializers need this parameterless constructor to create the object.
        /// </summary>
        public TBDevContainer()
        {
        }

        // from IContainer
        private String debugMessage = null;
        public String DebugMessage { get { return debugMessage; } set { debugMessage = value; } }

        public OperationResult OpResult { get; set; }

        public int Id { get; set; }
        public int TowerBuildingId { get; set; }
        public int ClientId { get; set; }
        public int Amount { get; set; }
        public TimeSpan BuildTimeElapsed { get; set; }
        public TimeSpan BuildTimeRemains { get; set; }
        public TbOperations TbOperation { get; set; }
        public IntVector2 Position { get; set; }
        public byte Rotation { get; set; }
    }
}
