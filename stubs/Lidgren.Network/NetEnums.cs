// Stand-in for the Lidgren networking library: the enums (connection status, incoming message type, delivery method, send result).
namespace Lidgren.Network
{
    /// <summary>State of a connection; sent as one byte at the head of every StatusChanged message.</summary>
    public enum NetConnectionStatus : byte
    {
        None = 0,
        InitiatedConnect = 1,
        Connected = 2,
        Disconnected = 3
    }

    /// <summary>What an incoming message carries. This replacement produces StatusChanged and Data only.</summary>
    public enum NetIncomingMessageType
    {
        StatusChanged = 1,
        Data = 2,
        VerboseDebugMessage = 3,
        DebugMessage = 4,
        WarningMessage = 5
    }

    /// <summary>Delivery guarantee asked for by the sender. Over TCP every message is reliable and ordered.</summary>
    public enum NetDeliveryMethod : byte
    {
        Unknown = 0,
        ReliableOrdered = 1
    }

    public enum NetSendResult
    {
        FailedNotConnected = 0,
        Sent = 1
    }
}
