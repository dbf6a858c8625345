/*
 * Abstract base carrying the DebugMessage and OpResult pair; with ImplicitFields.AllFields,
 * protobuf-net serializes all of its fields, including the auto-property backing fields.
 */
using System;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using ProtoBuf;

namespace SollaRix.Services.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public abstract class BaseContainer : IContainer
    {
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
