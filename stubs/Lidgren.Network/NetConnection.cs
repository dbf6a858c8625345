// Stand-in for the Lidgren networking library: NetConnection, one TCP link to a remote peer, with the framing and the receive loop.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Lidgren.Network
{
    internal enum FrameKind : byte
    {
        Connect = 1,         // client to server: app identifier (string), then the hail bytes
        ConnectAccepted = 2, // server to client: empty
        Data = 3,            // application message bytes
        Disconnect = 4       // reason (string)
    }

    /// <summary>
    /// One link. Frame: int32 little-endian count of the bytes that follow, then kind, delivery method
    /// and sequence channel (one byte each), then the payload. One TCP stream carries every channel, so
    /// messages arrive reliably and in send order (which keeps each channel ordered too).
    /// </summary>
    public sealed class NetConnection
    {
        private const int HeaderSize = 7;
        private const int MaxFrame = 64 * 1024 * 1024;

        private readonly NetPeer _peer;
        private readonly Socket _socket;
        private readonly object _sendLock = new object();
        private NetworkStream _stream;
        private volatile NetConnectionStatus _status = NetConnectionStatus.InitiatedConnect;
        private volatile bool _reportStatus;

        internal NetConnection(NetPeer peer, Socket socket, IPEndPoint remote, bool reportStatus)
        {
            _peer = peer;
            _socket = socket;
            _socket.NoDelay = true;
            _socket.ReceiveBufferSize = Math.Max(4096, peer.Configuration.ReceiveBufferSize);
            _socket.SendBufferSize = Math.Max(4096, peer.Configuration.SendBufferSize);
            RemoteEndPoint = remote;
            _reportStatus = reportStatus;
        }

        public NetConnectionStatus Status { get { return _status; } }

        public IPEndPoint RemoteEndPoint { get; }

        internal EndPoint LocalEndPoint { get { return _socket.LocalEndPoint; } }

        /// <summary>Free for the application (a server keeps its per-player state here).</summary>
        public object Tag { get; set; }

        /// <summary>On a server: the hail message the client passed to Connect, or null.</summary>
        public NetIncomingMessage RemoteHailMessage { get; internal set; }

        /// <summary>Sends the reason and closes; this side and the other get StatusChanged(Disconnected, reason).</summary>
        public void Disconnect(string reason)
        {
            bool wasConnected;
            lock (_sendLock)
            {
                if (_status == NetConnectionStatus.Disconnected) return;
                wasConnected = _status == NetConnectionStatus.Connected;
                if (wasConnected) TryWrite(FrameKind.Disconnect, 0, Reason(reason));
                _status = NetConnectionStatus.Disconnected;
            }
            // Half-close so the goodbye arrives; the receive loop drains until the other side closes.
            try { _socket.Shutdown(wasConnected ? SocketShutdown.Send : SocketShutdown.Both); } catch (Exception) { }
            if (wasConnected) Task.Delay(3000).ContinueWith(t => _socket.Close());
            else _socket.Close();
            Closed(reason);
        }

        internal NetSendResult Send(NetOutgoingMessage msg, NetDeliveryMethod method, int channel)
        {
            if (msg == null) throw new ArgumentNullException(nameof(msg));
            if (channel < 0 || channel > 31) throw new ArgumentOutOfRangeException(nameof(channel), "Sequence channel must be 0..31");
            lock (_sendLock)
            {
                if (_status != NetConnectionStatus.Connected) return NetSendResult.FailedNotConnected;
                return TryWrite(FrameKind.Data, channel, msg, method) ? NetSendResult.Sent : NetSendResult.FailedNotConnected;
            }
        }

        /// <summary>Connects (client) or takes the accepted socket (server), with a read timeout for the handshake.</summary>
        internal void Open(bool connect, int handshakeTimeoutMs)
        {
            if (connect) _socket.Connect(RemoteEndPoint);
            _stream = new NetworkStream(_socket, false);
            _socket.ReceiveTimeout = handshakeTimeoutMs;
        }

        internal void WriteHandshake(FrameKind kind, NetBuffer payload)
        {
            lock (_sendLock)
            {
                if (_status == NetConnectionStatus.Disconnected) throw new IOException("Connection closed");
                Write(kind, 0, payload, NetDeliveryMethod.ReliableOrdered);
            }
        }

        /// <summary>Marks the link up and queues StatusChanged(Connected); false if it was closed meanwhile.</summary>
        internal bool MarkConnected()
        {
            lock (_sendLock)
            {
                if (_status != NetConnectionStatus.InitiatedConnect) return false;
                _status = NetConnectionStatus.Connected;
                _reportStatus = true;
                _socket.ReceiveTimeout = 0;
            }
            _peer.EnqueueStatus(this, NetConnectionStatus.Connected, "Connected");
            return true;
        }

        /// <summary>Refuses a link during the handshake: the reason goes to the other side only.</summary>
        internal void Reject(string reason)
        {
            lock (_sendLock) TryWrite(FrameKind.Disconnect, 0, Reason(reason));
            _reportStatus = false;
            Drop(reason);
        }

        /// <summary>Reads one frame; false at the end of the stream.</summary>
        internal bool ReadFrame(out FrameKind kind, out NetIncomingMessage payload)
        {
            kind = 0;
            payload = null;
            var header = new byte[HeaderSize];
            if (_stream.ReadAtLeast(header, HeaderSize, false) < HeaderSize) return false;
            int length = BinaryPrimitives.ReadInt32LittleEndian(header) - 3;
            if (length < 0 || length > MaxFrame) throw new InvalidDataException("Bad frame length " + length);
            var data = new byte[length];
            _stream.ReadExactly(data, 0, length);
            kind = (FrameKind)header[4];
            payload = new NetIncomingMessage(NetIncomingMessageType.Data, this, (NetDeliveryMethod)header[5], header[6], data, length);
            return true;
        }

        /// <summary>Receives until the link ends: Data frames go to the peer's queue, a Disconnect frame ends the link.</summary>
        internal void ReceiveLoop()
        {
            string reason = "Connection closed by remote host";
            try
            {
                FrameKind kind;
                NetIncomingMessage msg;
                while (ReadFrame(out kind, out msg))
                {
                    if (_status != NetConnectionStatus.Connected) continue; // closing from this side: drain only
                    if (kind == FrameKind.Data) _peer.Enqueue(msg);
                    else if (kind == FrameKind.Disconnect)
                    {
                        reason = ReadReason(msg);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                reason = "Connection lost: " + ex.Message;
            }
            Drop(reason);
        }

        /// <summary>Ends the link without a goodbye (remote close, error, refusal); reports it once.</summary>
        internal void Drop(string reason)
        {
            bool changed;
            lock (_sendLock)
            {
                changed = _status != NetConnectionStatus.Disconnected;
                _status = NetConnectionStatus.Disconnected;
            }
            try { _socket.Close(); } catch (Exception) { }
            if (changed) Closed(reason);
        }

        internal static string ReadReason(NetIncomingMessage msg)
        {
            try { return msg.ReadString(); }
            catch (Exception) { return string.Empty; }
        }

        private static NetBuffer Reason(string reason)
        {
            var msg = new NetOutgoingMessage();
            msg.Write(reason ?? string.Empty);
            return msg;
        }

        private void Closed(string reason)
        {
            _peer.ConnectionClosed(this);
            if (_reportStatus) _peer.EnqueueStatus(this, NetConnectionStatus.Disconnected, reason ?? string.Empty);
        }

        private bool TryWrite(FrameKind kind, int channel, NetBuffer payload, NetDeliveryMethod method = NetDeliveryMethod.ReliableOrdered)
        {
            try
            {
                Write(kind, channel, payload, method);
                return true;
            }
            catch (Exception)
            {
                return false; // the receive loop sees the broken link and reports it
            }
        }

        private void Write(FrameKind kind, int channel, NetBuffer payload, NetDeliveryMethod method)
        {
            if (_stream == null) throw new IOException("Not connected");
            int length = payload.LengthBytes;
            var frame = new byte[HeaderSize + length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, length + 3);
            frame[4] = (byte)kind;
            frame[5] = (byte)method;
            frame[6] = (byte)channel;
            Buffer.BlockCopy(payload.Data, 0, frame, HeaderSize, length);
            _stream.Write(frame, 0, frame.Length);
        }
    }
}
