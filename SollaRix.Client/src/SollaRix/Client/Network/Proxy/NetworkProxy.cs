using System;
using System.Collections.Generic;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Client.Network.Proxy
{
    /// <summary>
    /// The requests sent and not yet answered. A request equal to one still pending is not sent
    /// again; the reply pulls its entry.
    /// </summary>
    public sealed class NetworkProxy
    {
        private readonly List<ProxyEntry> _entries = new List<ProxyEntry>();

        /// <summary>
        /// Returns false when the same operation is still pending.
        /// </summary>
        public bool Push(OperationTypes operationType, byte controlByte)
        {
            if (Find(operationType, controlByte) != null)
                return false;

            _entries.Add(new ProxyEntry { OperationType = operationType, ControlByte = controlByte });
            return true;
        }

        /// <summary>
        /// Returns false when an equal request of the same operation is still pending.
        /// </summary>
        public bool Push<T>(OperationTypes operationType, byte controlByte, T container, Func<T, T, bool> equals) where T : IContainer
        {
            if (Find(operationType, controlByte, container, equals) != null)
                return false;

            _entries.Add(new ProxyEntry { OperationType = operationType, ControlByte = controlByte, Container = container });
            return true;
        }

        public void Pull(OperationTypes operationType, byte controlByte)
        {
            _entries.Remove(Find(operationType, controlByte));
        }

        public void Pull<T>(OperationTypes operationType, byte controlByte, T container, Func<T, T, bool> equals) where T : IContainer
        {
            _entries.Remove(Find(operationType, controlByte, container, equals));
        }

        /// <summary>
        /// Forgets every pending request: a new connection has none.
        /// </summary>
        public void Clear()
        {
            _entries.Clear();
        }

        public bool Contains<T>(OperationTypes operationType, byte controlByte, T container, Func<T, T, bool> equals) where T : IContainer
        {
            return Find(operationType, controlByte, container, equals) != null;
        }

        private ProxyEntry Find(OperationTypes operationType, byte controlByte)
        {
            return _entries.Find(e => e.OperationType == operationType && e.ControlByte == controlByte);
        }

        private ProxyEntry Find<T>(OperationTypes operationType, byte controlByte, T container, Func<T, T, bool> equals) where T : IContainer
        {
            return _entries.Find(e => e.OperationType == operationType && e.ControlByte == controlByte
                                      && e.Container is T && equals((T)e.Container, container));
        }
    }
}
