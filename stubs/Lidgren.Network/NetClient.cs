// Stand-in for the Lidgren networking library: NetClient, the peer with one link to a server.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    /// <summary>
    /// Connect resolves the host at once (throwing on a bad one), then connects and hand-shakes on a
    /// background thread; the outcome arrives as StatusChanged Connected or Disconnected(reason).
    /// After a disconnect the same client may Connect again.
    /// </summary>
    public class NetClient : NetPeer
    {
        private volatile NetConnection _connection;

        public NetClient(NetPeerConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>The latest link to the server, or null before the first Connect.</summary>
        public NetConnection ServerConnection { get { return _connection; } }

        public NetConnectionStatus ConnectionStatus
        {
            get { return _connection == null ? NetConnectionStatus.Disconnected : _connection.Status; }
        }

        public NetConnection Connect(string host, int port, NetOutgoingMessage hailMessage = null)
        {
            if (!IsStarted) throw new InvalidOperationException("Call Start() before Connect()");
            if (host == null) throw new ArgumentNullException(nameof(host));
            if (_connection != null && _connection.Status != NetConnectionStatus.Disconnected)
                throw new InvalidOperationException("Already connected or connecting");
            var remote = new IPEndPoint(Resolve(host), port);
            // Each Connect here opens a new TCP stream socket, unlike Lidgren, which sends UDP
            // datagrams through one socket that the peer binds at Start. So in this stub the local
            // Port is known only once the connect succeeds, and messages arrive reliably and in
            // order whatever delivery method is given.
            var connection = new NetConnection(this, new Socket(remote.AddressFamily, SocketType.Stream, ProtocolType.Tcp), remote, true);
            _connection = connection;

            var handshake = new NetOutgoingMessage();
            handshake.Write(Configuration.AppIdentifier);
            if (hailMessage != null) handshake.Write(hailMessage.Data, 0, hailMessage.LengthBytes);
            new Thread(() => Run(connection, handshake)) { IsBackground = true, Name = "NetClient " + remote }.Start();
            return connection;
        }

        public void Disconnect(string byeMessage)
        {
            _connection?.Disconnect(byeMessage);
        }

        public NetSendResult SendMessage(NetOutgoingMessage msg, NetDeliveryMethod method, int sequenceChannel = 0)
        {
            var c = _connection;
            return c == null ? NetSendResult.FailedNotConnected : c.Send(msg, method, sequenceChannel);
        }

        protected override void OnStart()
        {
        }

        protected override void OnShutdown(string reason)
        {
            Disconnect(reason);
        }

        private void Run(NetConnection connection, NetOutgoingMessage handshake)
        {
            try
            {
                connection.Open(true, Configuration.HandshakeTimeoutMs);
                Port = ((IPEndPoint)connection.LocalEndPoint).Port;
                connection.WriteHandshake(FrameKind.Connect, handshake);
                FrameKind kind;
                NetIncomingMessage reply;
                if (!connection.ReadFrame(out kind, out reply))
                    connection.Drop("Connection closed by remote host during handshake");
                else if (kind != FrameKind.ConnectAccepted)
                    connection.Drop(kind == FrameKind.Disconnect ? NetConnection.ReadReason(reply) : "Bad handshake reply");
                else if (connection.MarkConnected())
                    connection.ReceiveLoop();
            }
            catch (Exception ex)
            {
                connection.Drop("Failed to connect: " + ex.Message);
            }
        }

        private static IPAddress Resolve(string host)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address)) return address;
            IPAddress[] all = Dns.GetHostAddresses(host);
            if (all.Length == 0) throw new ArgumentException("Host not found: " + host, nameof(host));
            return Array.Find(all, a => a.AddressFamily == AddressFamily.InterNetwork) ?? all[0];
        }
    }
}
