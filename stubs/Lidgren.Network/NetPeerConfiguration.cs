// Stand-in for the Lidgren networking library: NetPeerConfiguration, the settings a peer is created with.
using System;

namespace Lidgren.Network
{
    /// <summary>
    /// Settings of a peer. The app identifier must match on both ends; Port is the server's listen port
    /// (0 = any free port); MaximumConnections, AcceptIncomingConnections, buffer sizes and the handshake
    /// interval times attempts (the handshake timeout) are honoured, the rest are kept only.
    /// </summary>
    public sealed class NetPeerConfiguration
    {
        public NetPeerConfiguration(string appIdentifier)
        {
            if (string.IsNullOrEmpty(appIdentifier))
                throw new ArgumentException("An app identifier is required", nameof(appIdentifier));
            AppIdentifier = appIdentifier;
        }

        public string AppIdentifier { get; }
        public int Port { get; set; }
        public bool AcceptIncomingConnections { get; set; }
        public int MaximumConnections { get; set; } = 32;
        public int ReceiveBufferSize { get; set; } = 131071;
        public int SendBufferSize { get; set; } = 131071;
        public float ResendHandshakeInterval { get; set; } = 3f;
        public int MaximumHandshakeAttempts { get; set; } = 5;
        public float PingInterval { get; set; } = 1f;
        public float ConnectionTimeout { get; set; } = 100f;
        public bool AutoFlushSendQueue { get; set; } = true;
        public bool EnableUPnP { get; set; }

        internal int HandshakeTimeoutMs
        {
            get { return (int)Math.Max(1000, ResendHandshakeInterval * Math.Max(1, MaximumHandshakeAttempts) * 1000); }
        }
    }
}
