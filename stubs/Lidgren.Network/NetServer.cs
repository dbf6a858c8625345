// Stand-in for the Lidgren networking library: NetServer, the listening peer used by the game-server stand-in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    /// <summary>
    /// Listens on 127.0.0.1 at Configuration.Port (0 picks a free port; Port tells which after Start).
    /// A link whose handshake names the same app identifier is accepted and reported as StatusChanged
    /// Connected; one with another identifier, or beyond MaximumConnections, is refused with a reason.
    /// </summary>
    public class NetServer : NetPeer
    {
        private readonly List<NetConnection> _connections = new List<NetConnection>();
        private Socket _listener;

        public NetServer(NetPeerConfiguration configuration) : base(configuration)
        {
            configuration.AcceptIncomingConnections = true;
        }

        /// <summary>A snapshot of the connected links.</summary>
        public List<NetConnection> Connections
        {
            get { lock (_connections) return _connections.FindAll(c => c.Status == NetConnectionStatus.Connected); }
        }

        protected override void OnStart()
        {
            // This stub accepts links over a TCP socket bound only to the loopback address, so
            // only peers on the same machine can connect; Lidgren itself sends over UDP and binds
            // to the configured local address, which by default is any interface.
            var listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(new IPEndPoint(IPAddress.Loopback, Configuration.Port));
                listener.Listen(64);
            }
            catch
            {
                listener.Dispose();
                throw;
            }
            _listener = listener;
            Port = ((IPEndPoint)listener.LocalEndPoint).Port;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "NetServer accept " + Port }.Start();
        }

        protected override void OnShutdown(string reason)
        {
            _listener.Close();
            List<NetConnection> all;
            lock (_connections) all = new List<NetConnection>(_connections);
            foreach (var c in all) c.Disconnect(reason);
        }

        internal override void ConnectionClosed(NetConnection connection)
        {
            lock (_connections) _connections.Remove(connection);
        }

        private void AcceptLoop(Socket listener)
        {
            while (true)
            {
                Socket socket;
                try { socket = listener.Accept(); }
                catch (Exception) { return; } // closed by Shutdown
                var connection = new NetConnection(this, socket, (IPEndPoint)socket.RemoteEndPoint, false);
                lock (_connections) _connections.Add(connection);
                new Thread(() => Serve(connection)) { IsBackground = true, Name = "NetServer link " + connection.RemoteEndPoint }.Start();
            }
        }

        private void Serve(NetConnection connection)
        {
            try
            {
                connection.Open(false, Configuration.HandshakeTimeoutMs);
                FrameKind kind;
                NetIncomingMessage hail;
                if (!connection.ReadFrame(out kind, out hail) || kind != FrameKind.Connect)
                {
                    connection.Drop("No handshake");
                    return;
                }
                if (hail.ReadString() != Configuration.AppIdentifier)
                {
                    connection.Reject("Application identifier mismatch");
                    return;
                }
                if (!Configuration.AcceptIncomingConnections || Connections.Count >= Configuration.MaximumConnections)
                {
                    connection.Reject("Server full");
                    return;
                }
                int hailLength = hail.LengthBytes - hail.PositionInBytes;
                if (hailLength > 0)
                    connection.RemoteHailMessage = new NetIncomingMessage(NetIncomingMessageType.Data, connection,
                        hail.DeliveryMethod, hail.SequenceChannel, hail.ReadBytes(hailLength), hailLength);
                connection.WriteHandshake(FrameKind.ConnectAccepted, new NetOutgoingMessage());
                if (connection.MarkConnected()) connection.ReceiveLoop();
            }
            catch (Exception ex)
            {
                connection.Drop("Handshake failed: " + ex.Message);
            }
        }
    }
}
