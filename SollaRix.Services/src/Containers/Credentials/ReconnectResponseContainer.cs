/*
 * Answer to a reconnect request: the player Id plus a ReconnectResult status, with common members
 * inherited from BaseContainer.
 */
namespace SollaRix.Services.Containers.Credentials {
    using System;
    using ProtoBuf;
    using SollaRix.Services.Enums.Credentials;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ReconnectResponseContainer : BaseContainer {
        public Int32 Id { get; set; }
        /// <summary>
        /// Serialized as the enum's underlying integer, so reordering or renumbering
        /// ReconnectResult members changes what peers read.
        /// </summary>
        public ReconnectResult ReconnectResult { get; set; }
    }
}
