/*
 * Reports the state of one building: its resource type, the amount held against its capacity, its
 * client and catalog ids, its type and the operation applied, plus debug message and operation
 * result. All public members are serialized by protobuf-net.
 */
using ProtoBuf;

using SollaRix.Services.Containers;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

using System;


namespace SollaRix.Services.Containers.TowerBuildings.States
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TbStateEntry : SollaRix.Services.Interfaces.IContainer
    {
        public TbStateEntry()
        { }

        /// <summary>
        /// вместимость
        /// </summary>
        public int Capacity { get; set; }
        /// <summary>
        /// текущее количество
        /// </summary>
        public int Amount { get; set; }
        /// <summary>
        /// тип ресурса
        /// </summary>
        public ResourceTypes ResourceType { get; set; }


        /// <summary>
        /// идентификатор цели
        /// </summary>
        public int TbClientId { get; set; }

        /// <summary>
        /// идентификатор цели
        /// </summary>
        public int TbCatalogId { get; set; }

        /// <summary>
        /// операция
        /// </summary>
        public TbOperations TbOperation { get; set; }

        /// <summary>
        /// тип постройки
        /// </summary>
        public TbTypes TbType { get; set; }


        /// <summary>
        /// Capacity and Amount are plain ints, and nothing here keeps Amount within Capacity.
        /// </summary>
        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// Only the resource type, amount and capacity are printed. Entries for different buildings
        /// can therefore look the same, e.g. resType:Gold, amount:0, capacity:0.
        /// </summary>
        public override string ToString()
        {
            return $"resType:{ResourceType}, amount:{Amount}, capacity:{Capacity}";
        }
    }
}
