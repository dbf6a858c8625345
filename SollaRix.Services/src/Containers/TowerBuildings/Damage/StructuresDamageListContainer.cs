/*
 * Lists the client ids of damaged buildings, with the usual debug message and operation result.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Containers.TowerBuildings.Damage
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class StructuresDamageListContainer : SollaRix.Services.Interfaces.IContainer
    {
        public StructuresDamageListContainer()
        { }

        /// <summary>
        /// A public field, not a property, but still serialized because all public members are
        /// included. It starts null.
        /// </summary>
        public List<int> DamagedBuildingsClientIds;

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }
    }
}
