/*
 * A plain record pairing an operation type and control byte with a request container.
 */
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Client.Network.Proxy
{
    public class ProxyEntry
    {
        public OperationTypes OperationType;
        public byte ControlByte;
        public IContainer Container;
    }
}
