using Lidgren.Network;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Client.Network
{
    /// <summary>
    /// Handles the server's replies and pushes of one operation; NetworkLogic hands it every
    /// message whose first byte is its OperationType, with that byte already read.
    /// </summary>
    public interface INetworkHandler
    {
        OperationTypes OperationType { get; }

        void OperationResponse(NetIncomingMessage inc);
    }
}
