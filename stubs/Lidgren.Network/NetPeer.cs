// Stand-in for the Lidgren networking library: NetPeer, the base of both ends, holding the incoming message queue.
using System;
using System.Collections.Concurrent;

namespace Lidgren.Network
{
    /// <summary>
    /// Base of NetClient and NetServer. Background threads queue incoming messages (StatusChanged with
    /// payload status byte + reason string, and Data); the application takes them with ReadMessage.
    /// </summary>
    public abstract class NetPeer
    {
        private readonly BlockingCollection<NetIncomingMessage> _incoming = new BlockingCollection<NetIncomingMessage>();

        protected NetPeer(NetPeerConfiguration configuration)
        {
            Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public NetPeerConfiguration Configuration { get; }

        /// <summary>The local port: the listening port of a server, the local end of a client's link.</summary>
        public int Port { get; protected set; }

        public bool IsStarted { get; private set; }

        public void Start()
        {
            if (IsStarted) return;
            OnStart();
            IsStarted = true;
        }

        /// <summary>Closes every link with the reason and stops the peer; Start may be called again.</summary>
        public void Shutdown(string reason)
        {
            if (!IsStarted) return;
            IsStarted = false;
            OnShutdown(reason);
        }

        /// <summary>The next queued message, or null when there is none.</summary>
        public NetIncomingMessage ReadMessage()
        {
            NetIncomingMessage msg;
            return _incoming.TryTake(out msg) ? msg : null;
        }

        /// <summary>Waits up to maxMillis for a message; null on timeout.</summary>
        public NetIncomingMessage WaitMessage(int maxMillis)
        {
            NetIncomingMessage msg;
            return _incoming.TryTake(out msg, maxMillis) ? msg : null;
        }

        public NetOutgoingMessage CreateMessage()
        {
            return new NetOutgoingMessage();
        }

        /// <summary>Messages are garbage-collected; kept for callers that hand them back.</summary>
        public void Recycle(NetIncomingMessage msg)
        {
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetConnection recipient, NetDeliveryMethod method, int sequenceChannel = 0)
        {
            if (recipient == null) throw new ArgumentNullException(nameof(recipient));
            return recipient.Send(msg, method, sequenceChannel);
        }

        protected abstract void OnStart();

        protected abstract void OnShutdown(string reason);

        internal virtual void ConnectionClosed(NetConnection connection)
        {
        }

        internal void Enqueue(NetIncomingMessage msg)
        {
            _incoming.Add(msg);
        }

        internal void EnqueueStatus(NetConnection connection, NetConnectionStatus status, string reason)
        {
            var body = new NetOutgoingMessage();
            body.Write((byte)status);
            body.Write(reason ?? string.Empty);
            Enqueue(new NetIncomingMessage(NetIncomingMessageType.StatusChanged, connection, NetDeliveryMethod.Unknown, 0, body.Data, body.LengthBytes));
        }
    }
}
