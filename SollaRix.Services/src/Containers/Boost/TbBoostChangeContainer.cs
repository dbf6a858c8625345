/*
 * Message naming one boost change by its catalog id and client-side id. It implements IContainer
 * directly, so it declares its own DebugMessage and OpResult instead of inheriting them from
 * BaseContainer.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Boost
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class TbBoostChangeContainer : IContainer
    {
        public int TbCatalogId { get; set; }
        public int TbClientId { get; set;}
        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
