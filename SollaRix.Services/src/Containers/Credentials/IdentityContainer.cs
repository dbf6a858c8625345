/*
 * Holds a player's identity for login: device, platform and client version sit beside Id, Token
 * and LoginResult. protobuf-net serializes every public property, with tags in alphabetical order
 * of member names.
 */
namespace SollaRix.Services.Containers.Credentials {
    using System;
    using ProtoBuf;
    using SollaRix.Services.Enums;
    using SollaRix.Services.Enums.Credentials;
    using SollaRix.Services.Enums.Network;
    using SollaRix.Services.Interfaces;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class IdentityContainer : IContainer {
        public Int32 Id { get; set; }
        public String DeviceId { get; set; }
        public TimeSpan RaidTimeRemains { get; set; }
        /// <summary>
        /// The token is a plain Int32, the same shape as ReconnectRequestContainer.Token, so both
        /// contracts have to change together.
        /// </summary>
        public Int32 Token { get; set; }
        public Platform Platform { get; set; }
        public String ClientVersion { get; set; }
        public String ClientUrl { get; set; }

        /// <summary>
        /// Результат генерации токена
        /// </summary>
        public PlayerLoginResult LoginResult { get; set; }

        public String DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
