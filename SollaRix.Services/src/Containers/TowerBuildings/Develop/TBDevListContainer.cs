/*
 * Wraps an array of TBDevContainer entries with a debug message and operation result. The array is
 * null until it is assigned.
 */
using System;

using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Containers.TowerBuildings.Develop
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TBDevListContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TBDevListContainer()
        { }


        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        public TBDevContainer[] TbDevContainers { get; set; }
    }
}
