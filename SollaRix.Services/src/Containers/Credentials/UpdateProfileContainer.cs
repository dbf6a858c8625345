/*
 * Request to change a player's login or profile state, identified by Id. Every public property,
 * DebugMessage and OpResult included, is serialized by protobuf-net.
 */
namespace SollaRix.Services.Containers.Credentials {
    using System;
    using ProtoBuf;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class UpdateProfileContainer : IContainer {
        public Int32 Id { get; set; }
        public Int32 ProfileState { get; set; }
        public String Login { get; set; }
        public String DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
