/*
 * Gives the new grid position and rotation for the building with the given client id, along with
 * the debug message and operation result.
 */
using System;

using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Containers.TowerBuildings.Develop
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TBMoveContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TBMoveContainer()
        { }

        public int ClientId { get; set; }
        public IntVector2 Position { get; set; }
        /// <summary>
        /// Stored as one byte, like the Rotation members of the other building containers.
        /// </summary>
        public byte Rotation { get; set; }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }
    }
}
