/*
 * Reports boost timing. The outer container holds a list of items, and each item pairs a catalog
 * id and a client-side id with elapsed and remaining time spans. Both types implement IContainer
 * directly, so every item also carries its own DebugMessage and OpResult.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Boost
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class TbBoostInfoContainer : IContainer
    {
        /// <summary>
        /// The list has no initializer, so it stays null until it is assigned.
        /// </summary>
        public List<TbBoostInfoItemContainer> TbBoostInfoItems { get; set; }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
    
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class TbBoostInfoItemContainer : IContainer
    {
        public int TbCatalogId { get; set; }
        public int TbClientId { get; set;}
        public TimeSpan ElpasedTime { get; set; }
        public TimeSpan RamainsTime { get; set; }
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
