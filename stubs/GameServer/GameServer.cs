// Stand-in for the game server: the NetServer peer on 127.0.0.1, the message loop, request framing and the dispatch by operation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Lidgren.Network;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.GameServer
{
    /// <summary>
    /// Answers the client's requests. A request is [op byte][sub-op byte][protobuf body]; the reply is
    /// [op byte][sub-op byte][body] on the request's channel. GetEncryptionConfig and GetMinesTable
    /// carry no sub-op either way. All handling runs on one thread under SyncRoot.
    /// </summary>
    public sealed partial class GameServer : IDisposable
    {
        private readonly NetworkContainersSerializer _serializer = new NetworkContainersSerializer();
        private readonly NetServer _net;
        private readonly WorldState _world = new WorldState();
        private Thread _loop;
        private volatile bool _running;
        private long _nextTickMs;

        /// <param name="port">Port on 127.0.0.1; 0 picks a free one (see Port after Start).</param>
        /// <param name="dataPath">The reference-data file; null means reference-data.json beside the assembly.</param>
        public GameServer(int port, string dataPath = null)
        {
            Data = ReferenceData.Load(dataPath ?? Path.Combine(AppContext.BaseDirectory, "reference-data.json"));
            _net = new NetServer(new NetPeerConfiguration("Game") { Port = port, MaximumConnections = 64 });
        }

        public ReferenceData Data { get; }

        /// <summary>Lock this while reading or changing state from another thread.</summary>
        public object SyncRoot { get; } = new object();

        /// <summary>The server's clock (UTC); a test may replace it to move time on.</summary>
        public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;

        /// <summary>Where warnings go; null silences them.</summary>
        public Action<string> Log { get; set; } = Console.WriteLine;

        public int Port { get { return _net.Port; } }

        /// <summary>Snapshots of the recorded raids, the chat history and the known devices.</summary>
        public IReadOnlyList<RaidRecord> Raids { get { lock (SyncRoot) return _world.Raids.ToList(); } }

        public IReadOnlyList<SollaRix.Services.Containers.Chat.ChatMessageContainer> ChatHistory { get { lock (SyncRoot) return _world.Chat.ToList(); } }

        public IReadOnlyList<Device> Devices { get { lock (SyncRoot) return _world.Devices.Values.ToList(); } }

        private DateTime Now { get { return Clock(); } }

        public void Start()
        {
            if (_running) return;
            _net.Start();
            _running = true;
            _loop = new Thread(Run) { IsBackground = true, Name = "GameServer " + Port };
            _loop.Start();
        }

        public void Stop()
        {
            if (!_running) return;
            _running = false;
            _loop.Join(2000);
            _net.Shutdown("Server stopped");
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>The device's state, or null if it never logged in (nor was created by a test).</summary>
        public Device GetDevice(string deviceId)
        {
            lock (SyncRoot)
            {
                Device d;
                return _world.Devices.TryGetValue(deviceId ?? string.Empty, out d) ? d : null;
            }
        }

        /// <summary>The device's state, creating the new player its first login would create.</summary>
        public Device GetOrCreateDevice(string deviceId)
        {
            lock (SyncRoot)
            {
                deviceId = deviceId ?? string.Empty;
                Device d;
                if (_world.Devices.TryGetValue(deviceId, out d)) return d;
                d = new Device(deviceId);
                NewPlayer(d);
                _world.Devices.Add(deviceId, d);
                return d;
            }
        }

        private void Run()
        {
            while (_running)
            {
                NetIncomingMessage msg = _net.WaitMessage(100);
                lock (SyncRoot)
                {
                    try
                    {
                        if (msg != null) Receive(msg);
                        if (Environment.TickCount64 >= _nextTickMs)
                        {
                            _nextTickMs = Environment.TickCount64 + 1000;
                            Tick();
                        }
                    }
                    catch (Exception ex)
                    {
                        Warn("Failed to handle a message: " + ex);
                    }
                }
            }
        }

        private void Receive(NetIncomingMessage msg)
        {
            NetConnection conn = msg.SenderConnection;
            if (msg.MessageType == NetIncomingMessageType.StatusChanged)
            {
                var status = (NetConnectionStatus)msg.ReadByte();
                var device = conn.Tag as Device;
                if (status == NetConnectionStatus.Disconnected && device != null)
                {
                    if (device.Connection == conn) device.Connection = null;
                    conn.Tag = null;
                }
                return;
            }
            if (msg.MessageType != NetIncomingMessageType.Data || msg.LengthBytes < 1) return;

            var request = new Request { Connection = conn, Channel = msg.SequenceChannel, Op = msg.ReadByte() };
            var op = (OperationTypes)request.Op;
            bool bare = op == OperationTypes.GetEncryptionConfig || op == OperationTypes.GetMinesTable;
            if (!bare)
            {
                if (msg.PositionInBytes >= msg.LengthBytes) { Warn("Request " + op + " without a sub-op"); return; }
                request.Sub = msg.ReadByte();
            }
            request.Body = msg.ReadBytes(msg.LengthBytes - msg.PositionInBytes);
            request.Device = conn.Tag as Device;
            Dispatch(request, op);
        }

        private void Dispatch(Request r, OperationTypes op)
        {
            switch (op)
            {
                case OperationTypes.GetEncryptionConfig:
                    Reply(r, new EncryptionConfigContainer { UseEncryption = false, OpResult = OperationResult.Ok });
                    return;
                case OperationTypes.GetMinesTable:
                    Reply(r, new TbCatalogItemListContainer { MinesTable = Data.Catalog, OpResult = OperationResult.Ok });
                    return;
                case OperationTypes.Identity: Identity(r); return;
                case OperationTypes.Sequences: Sequences(r); return;
                case OperationTypes.References: References(r); return;
                case OperationTypes.Map: Map(r); return;
                case OperationTypes.Chat: if (Need(r)) Chat(r); return;
                case OperationTypes.OpponentElection: if (Need(r)) Opponent(r); return;
                case OperationTypes.BuildProcess: if (Need(r)) Buildings(r); return;
                case OperationTypes.BoostProcess: if (Need(r)) Boost(r); return;
                case OperationTypes.Champions: Champions(r); return;
                case OperationTypes.Raid: if (Need(r)) Raid(r); return;
                case OperationTypes.Gems: if (Need(r)) Gems(r); return;
                case OperationTypes.Shield: if (Need(r)) Shield(r); return;
                case OperationTypes.Events: if (Need(r)) Events(r); return;
                case OperationTypes.Inapp: Inapp(r); return;
                default: Unhandled(r); return;
            }
        }

        /// <summary>False (and a warning) when the request needs a logged-in device and has none.</summary>
        private bool Need(Request r)
        {
            if (r.Device != null) return true;
            Warn("Request " + (OperationTypes)r.Op + "/" + r.Sub + " before login; dropped");
            return false;
        }

        private void Unhandled(Request r)
        {
            Warn("Unhandled request " + (OperationTypes)r.Op + "/" + r.Sub);
        }

        private void Warn(string text)
        {
            var log = Log;
            if (log != null) log("GameServer: " + text);
        }

        /// <summary>Sends the reply on the request's op, sub-op (or the one given) and channel.</summary>
        private void Reply(Request r, IContainer body, byte? sub = null)
        {
            bool bare = r.Op == (byte)OperationTypes.GetEncryptionConfig || r.Op == (byte)OperationTypes.GetMinesTable;
            Send(r.Connection, r.Op, bare ? (byte?)null : (sub ?? r.Sub), body, r.Channel);
        }

        /// <summary>A message the server starts: sent only if the device is online.</summary>
        private void Push(Device d, OperationTypes op, byte sub, IContainer body, Channels channel = Channels.Main)
        {
            if (d.Connection != null) Send(d.Connection, (byte)op, sub, body, (int)channel);
        }

        private void Send(NetConnection conn, byte op, byte? sub, IContainer body, int channel)
        {
            var msg = _net.CreateMessage();
            msg.Write(op);
            if (sub.HasValue) msg.Write(sub.Value);
            using (var stream = new MemoryStream())
            {
                _serializer.Serialize(stream, body);
                msg.Write(stream.ToArray());
            }
            _net.SendMessage(msg, conn, NetDeliveryMethod.ReliableOrdered, channel);
        }

        /// <summary>One request: who sent it, on which channel, its op and sub-op and its body.</summary>
        private sealed class Request
        {
            public NetConnection Connection;
            public Device Device;
            public int Channel;
            public byte Op;
            public byte Sub;
            public byte[] Body;
        }

        /// <summary>The body as T; an empty body gives a new T.</summary>
        private T Read<T>(Request r) where T : new()
        {
            var result = new T();
            if (r.Body.Length > 0)
                using (var stream = new MemoryStream(r.Body))
                    _serializer.Deserialize(stream, result, typeof(T));
            return result;
        }
    }
}
