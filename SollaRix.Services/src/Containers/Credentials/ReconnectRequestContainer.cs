/*
 * Reconnect request pairing a player Id with its Int32 Token; the shared members come from
 * BaseContainer rather than from IContainer directly.
 */
namespace SollaRix.Services.Containers.Credentials {
    using System;
    using ProtoBuf;
    using SollaRix.Services.Enums.Credentials;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReconnectRequestContainer : BaseContainer {
        public Int32 Id { get; set; }
        public Int32 Token { get; set; }
    }
}
