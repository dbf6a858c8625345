/*
 * Batches several development steps and building moves into one message. It has a single replenish
 * flag for the whole message, plus a debug message and operation result.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Containers.TowerBuildings.Develop;

using SollaRix.Services.Enums.Network;


namespace SollaRix.Services.Containers.TowerBuildings.Develop
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TbMultiDevProcessContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TbMultiDevProcessContainer()
        { }

        /// <summary>
        /// The constructor creates neither list, so both start null and must be checked before they
        /// are iterated.
        /// </summary>
        public List<TBDevProccesContainer> TbDevProccesContainers { get; set; }
        public List<TBMoveContainer> TBMoveContainers { get; set; }

        public bool ReplenishMissingResources { get; set; }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }
    }
}
