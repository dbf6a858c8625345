/*
 * Protobuf-net message types for a shield cooldown entry, encryption settings and a device
 * push-token registration; the last two also carry a debug message and an operation result.
 */
using System;
using ProtoBuf;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;


namespace SollaRix.Services.Containers.Credentials
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class CoolDownItem
    {
        public int ShieldId { get; set; }
        public TimeSpan CooldownTimeSpan { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class EncryptionConfigContainer : IContainer
    {
        public bool UseEncryption { get; set; }
        public string EncryptSecretKey { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetPushTokenContainer : IContainer
    {
        /// <summary>
        /// With implicit alphabetical numbering, DebugMessage, DeviceId, OpResult and PushToken get
        /// tags 1 to 4 in that order, not in declaration order.
        /// </summary>
        public string DeviceId { get; set; }
        public string PushToken { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
