/*
 * Contract for containers carrying an OperationResult and debug message, marked for protobuf-net.
 */
using ProtoBuf;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Services.Interfaces
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public interface IContainer
    {
        string DebugMessage { get; set; }
        OperationResult OpResult { get; set; }
    }
}
