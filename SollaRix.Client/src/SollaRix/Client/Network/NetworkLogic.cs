/*
 * Wraps one Lidgren NetClient for the game. NetworkSettings turns inspector values into a
 * NetPeerConfiguration, and NetworkLogic, whose state is static, creates the client in Start,
 * drains incoming messages in Update and shuts the client down in Stop. SendToServer builds each
 * request from an operation byte, usually a control byte and an optional serialized container,
 * then encrypts it with the shared token. Incoming data is decrypted unless it arrives on the
 * NoEncrypt channel, then routed by its first byte to matching handlers. Start must run before
 * Connect, any send or ConnectionStatus, because they all use the client it creates.
 */
#region Using

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Lidgren.Network;
using ProtoBuf.Meta;

using SollaRix.Client.Extensions;
using SollaRix.Client.Network.Handlers;
using SollaRix.Client.Network.Proxy;
using SollaRix.Client.Network.Scenarios;

using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

using UnityEngine;
using Object = UnityEngine.Object;
#endregion

namespace SollaRix.Client.Network
{
    /// <summary>
    /// Holds the peer options as serialized fields so they can be set in the Unity inspector.
    /// GetNetPeerConfiguration copies every field into a new Lidgren configuration.
    /// </summary>
    [Serializable]
    public sealed class NetworkSettings
    {
        [SerializeField]
        public bool EnableUPnP;

        [SerializeField]
        public bool AcceptIncomingConnections;

        #region optimal variables

        /// <summary>
        /// Lidgren measures this in seconds, so the default pings about once a second.
        /// </summary>
        [SerializeField]
        public float PingInterval = 1f;

        /// <summary>
        /// Seconds without traffic before Lidgren drops the connection.
        /// </summary>
        [SerializeField]
        public float ConnectionTimeout = 100f;

        [SerializeField]
        public bool AutoFlushSendQueue = true;

        [SerializeField]
        public int ReceiveBufferSize = 131071;

        [SerializeField]
        public int SendBufferSize = 131071;

        [SerializeField]
        public int MaximumConnections = 32;

        [SerializeField]
        public float ResendHandshakeInterval = 3f;

        /// <summary>
        /// Copied into the configuration's MaximumHandshakeAttempts, which is spelled differently.
        /// </summary>
        [SerializeField]
        public int MaximumHandshakeAttempt = 5;

        #endregion

        /// <summary>
        /// Builds a new configuration on each call. The app identifier must match the server's, or
        /// the Lidgren handshake is rejected.
        /// </summary>
        public NetPeerConfiguration GetNetPeerConfiguration(string appIdentifier)
        {

            return new NetPeerConfiguration(appIdentifier)
                       {
                           PingInterval = PingInterval,
                           ConnectionTimeout = ConnectionTimeout,
                           AutoFlushSendQueue = AutoFlushSendQueue,
                           EnableUPnP = EnableUPnP,
                           ReceiveBufferSize = ReceiveBufferSize,
                           SendBufferSize = SendBufferSize,
                           AcceptIncomingConnections = AcceptIncomingConnections,
                           MaximumConnections = MaximumConnections,
                           ResendHandshakeInterval = ResendHandshakeInterval,
                           MaximumHandshakeAttempts = MaximumHandshakeAttempt
                       };
        }
    }

    public class NetworkLogic : IGameLogicActivity
    {
        public static event Action<NetConnectionStatus, string> ConnectionStatusChanged; 

        /// <summary>
        /// Despite its name, this paces how often Update drains incoming messages, in milliseconds.
        /// </summary>
        public int SendIntervalMs = 100;

        static NetClient _client;

        /// <summary>
        /// Rebuilt on every Start from GameConst.NetworkSettings.
        /// </summary>
        static NetPeerConfiguration _config;

        /// <summary>
        /// Key for XTEA encryption of all traffic. Until a non-empty value is set, outgoing
        /// messages are sent as written and incoming ones are not decrypted.
        /// </summary>
        static string _token;

        private int _nextSendTickCount = Environment.TickCount;

        #region network instances

        private static readonly NetworkLogic _instance;

        private static readonly NetworkProxy _proxy;

        private static readonly NetworkContainersSerializer _serializer;

        #endregion
        #region network handlers

        /// <summary>
        /// Holds the same handler objects that the public properties expose, so dispatch and
        /// callers share state. List order is the order in which matching handlers receive a
        /// message.
        /// </summary>
        private static readonly List<INetworkHandler> Handlers;

        /// <summary>
        /// Singleton scenarios. They are started after the client exists and stopped before it
        /// shuts down.
        /// </summary>
        private static readonly List<INetworkScenario> Scenarios;

        public ChatHandler Chat { get; private set; }

        public IdentityHandler Identity { get; private set; }

        public MapHandler Map { get; private set; }

        public OpponentElectionHandler OpponentElection { get; private set; }

        public ReferenceCatalogHandler ReferenceCatalog { get; private set; }

        public BulidingsDevelopProcessHandler Buildings { get; private set; }

        public SequencesHandler Sequences { get; private set; }

        public ChampionsHandler Champions { get; private set; }

        public RaidHandler Raid { get; private set; }

        public BoostProcessHandler BoostProcess { get; private set; }

        public ReferencesHandler References { get; private set; }

        public ResourcesHandler Resources { get; private set; }

        public ShieldHandler Shield { get; private set; }

        public EventsHandler Events { get; private set; }

        public InappHandler Inapp { get; private set; }

        public EncryptionHandler Encryption { get; private set; }

        #endregion

        /// <summary>
        /// Runs once, before first use. The proxy and serializer are created first, then the
        /// Lidgren utility provider is swapped, then the singleton with all its handlers.
        /// </summary>
        static NetworkLogic()
        {
            _proxy = new NetworkProxy();
            _serializer = new NetworkContainersSerializer();

            NetUtility.Provider = new AndroidNetUtilityProvider();

            _instance = new NetworkLogic
                            {
                                Chat = new ChatHandler(),
                                Identity = new IdentityHandler(),
                                Map = new MapHandler(),
                                OpponentElection = new OpponentElectionHandler(),
                                ReferenceCatalog = new ReferenceCatalogHandler(),
                                Buildings = new BulidingsDevelopProcessHandler(),
                                Sequences = new SequencesHandler(),
                                Champions = new ChampionsHandler(),
                                Raid = new RaidHandler(),
                                BoostProcess = new BoostProcessHandler(),
                                References = new ReferencesHandler(),
                                Resources = new ResourcesHandler(),
                                Shield = new ShieldHandler(),
                                Events = new EventsHandler(),
                                Inapp = new InappHandler(),
                                Encryption = new EncryptionHandler()
                            };

            Handlers = new List<INetworkHandler>
                           {
                               _instance.Chat,
                               _instance.Identity, 
                               _instance.Map, 
                               _instance.OpponentElection, 
                               _instance.ReferenceCatalog, 
                               _instance.Buildings, 
                               _instance.Sequences, 
                               _instance.Champions, 
                               _instance.Raid, 
                               _instance.BoostProcess, 
                               _instance.References, 
                               _instance.Resources, 
                               _instance.Shield, 
                               _instance.Events, 
                               _instance.Inapp, 
                               _instance.Encryption
                           };

            Scenarios = new List<INetworkScenario>
                            {
                                PlayerIdentityScenario.Instance,
                                PveMapsScenario.Instance,
                                ReferenceDataScenario.Instance,
                                ConnectionScenario.Instance,
                                BuildingProcessScenario.Instance,
                                BoostProcessScenario.Instance,
                                InboxEventsScenario.Instance
                            };
        }

        public static event Action<string> WarningMessage;
 
        public static NetworkLogic Instance
        {
            get { return _instance; }
        }

        public static NetworkProxy Proxy
        {
            get { return _proxy; }
        }

        public static NetConnectionStatus ConnectionStatus
        {
            // Throws if read before Start has created the client.
            get { return _client.ConnectionStatus; }
        }

        void IGameLogicActivity.Update()
        {
            // Every queued message is read once per interval; with the default of 100 ms the
            // queue is drained about 10 times a second.
            if (Environment.TickCount > _nextSendTickCount)
            {
                // Lidgren returns null once the queue is empty, which ends the loop.
                NetIncomingMessage inc;

                while ((inc = _client.ReadMessage()) != null)
                {
                    OnOperationResponse(inc);
                }

                // The next deadline is taken after draining, so the interval counts from the end
                // of the last pass.
                _nextSendTickCount = Environment.TickCount + SendIntervalMs;
            }
        }
 
        void IGameLogicActivity.Stop()
        {
            foreach (var handler in Scenarios)
            {
                handler.Stop();
            }

            // The string is the farewell reason Lidgren sends to the server when it disconnects.
            _client.Shutdown("bye bye!");
        }

        void IGameLogicActivity.Start()
        {
            var networkSettings = GameConst.NetworkSettings;
            // Each Start discards the previous client and configuration and makes new ones.
            _config = networkSettings.GetNetPeerConfiguration("Game");
            _client = new NetClient(_config);
            _client.Start();
            // The requests pending on the old connection are never answered on this one.
            _proxy.Clear();

            for (int i = 0, count = Scenarios.Count; i < count; i++)
            {
                Scenarios[i].Start();
            }
        }

        /// <summary>
        /// Takes effect for every later Encrypt and Decrypt call. Each call builds its own NetXtea
        /// from this value.
        /// </summary>
        internal static void SetEncryptionToken(string token)
        {
            _token = token;
        }

        /// <summary>
        /// Writes only the operation and control bytes, and sends them on Lidgren's default
        /// channel.
        /// </summary>
        internal static void SendToServer(NetDeliveryMethod method, byte operation, byte control)
        {
            var outgoing = _client.CreateMessage();
            outgoing.Write(operation);
            outgoing.Write(control);

            Encrypt(outgoing);
            _client.SendMessage(outgoing, method);
        }

        internal static void SendToServer(NetDeliveryMethod method, byte operation, byte control, IContainer container, Channels channel)
        {
            var outgoing = _client.CreateMessage();
            outgoing.Write(operation);
            outgoing.Write(control);

            // The container is serialized after the two header bytes. The server reads it in the
            // same order.
            outgoing.Write(container, _serializer);

            Encrypt(outgoing);
            _client.SendMessage(outgoing, method, (int)channel);
        }

        /// <summary>
        /// Without a channel the message goes out on the default channel, Main.
        /// </summary>
        internal static void SendToServer(NetDeliveryMethod method, byte operation, byte control, IContainer container)
        {
            SendToServer(method, operation, control, container, Channels.Main);
        }

        internal static void SendToServer(NetDeliveryMethod method, OperationTypes operation, byte control)
        {
            SendToServer(method, (byte)operation, control);
        }

        internal static void SendToServer(NetDeliveryMethod method, OperationTypes operation, byte control, IContainer container)
        {
            SendToServer(method, (byte)operation, control, container, Channels.Main);
        }

        internal static void SendToServer(NetDeliveryMethod method, byte operation, byte control, Channels channel)
        {
            var outgoing = _client.CreateMessage();
            outgoing.Write(operation);
            outgoing.Write(control);

            Encrypt(outgoing);
            _client.SendMessage(outgoing, method, (int)channel);
        }

        /// <summary>
        /// Writes only the operation byte, with no control byte.
        /// </summary>
        internal static void SendToServer(OperationTypes operationType, NetDeliveryMethod method, Channels channel)
        {
            var outgoing = _client.CreateMessage();
            outgoing.Write((byte)operationType);

            Encrypt(outgoing);
            _client.SendMessage(outgoing, method, (int)channel);
        }

        internal static void Connect()
        {
            // The accessor chooses the current server entry and the platform, which are sent with
            // the identity.
            var serverDescAccessor = new ServerSettingsAccessor(GameConst.ServerSettings);
            var serverDesc = serverDescAccessor.Current;

            Instance.Identity.Platform = serverDescAccessor.Platform;
            Instance.Identity.Version = "0.36";

            string hostName;
            int port;
            // Without a server description, a built-in host and port are used and a warning is
            // logged.
            if (serverDesc == null)
            {
                hostName = "game-server.example";
                port = 15242;
                Debug.LogWarning("Server description wasn't found, using default");
            }
            else
            {
                hostName = serverDesc.HostName;
                port = serverDesc.Port;
            }

            Debug.Log(string.Format("Connecting to {0}:{1} with platform {2} and Version <{3}>", hostName, port, Instance.Identity.Platform, Instance.Identity.Version));

            try
            {
                // Lidgren starts the handshake asynchronously. Success or failure arrives later as
                // StatusChanged messages through Update.
                _client.Connect(hostName, port);
            }
            catch (Exception ex)
            {
                // A synchronous failure, such as an unresolved host, is reported to listeners as
                // Disconnected.
                Debug.LogException(ex);

                ConnectionStatusChanged.SafeInvoke(NetConnectionStatus.Disconnected, @"Network connection exception");
            }
        }

        #region operation handlers 

        /// <summary>
        /// Which message types reach this method depends on the types enabled in the peer
        /// configuration.
        /// </summary>
        static void OnOperationResponse(NetIncomingMessage inc)
        {
            switch (inc.MessageType)
            {
                case NetIncomingMessageType.WarningMessage:
                    WarningMessage.SafeInvoke(inc.ReadString());
                    break;

                case NetIncomingMessageType.StatusChanged:
                    // A Lidgren status message carries the status byte followed by a reason
                    // string.
                    var status = (NetConnectionStatus)inc.ReadByte();
                    var data = inc.ReadString();
                    ConnectionStatusChanged.SafeInvoke(status, data);
                    break;

                case NetIncomingMessageType.Data:
                    // Only NoEncrypt channel traffic skips decryption. It is decrypted first
                    // because the operation byte itself is encrypted.
                    if (inc.SequenceChannel != (int)Channels.NoEncrypt)
                    {
                        Decrypt(inc);
                    }

                    // After this read, the position sits just past the operation byte, where each
                    // handler starts reading its own fields.
                    var operationType = (OperationTypes)inc.ReadByte();
                    for (int i = 0, count = Handlers.Count; i < count; i++)
                    {
                        var networkHandler = Handlers[i];

                        // Null entries are skipped. Every handler whose type matches receives the
                        // same message object.
                        if (networkHandler != null && networkHandler.OperationType == operationType)
                        {
                            networkHandler.OperationResponse(inc);
                        }
                    }
                    break;

                case NetIncomingMessageType.DebugMessage:
                    Debug.Log(inc.ReadString());
                    break;

                case NetIncomingMessageType.VerboseDebugMessage:
                    Debug.Log(inc.ReadString());
                    break;

                default:
                    Debug.LogWarning(@"Unhandled NetIncomingMessageType." + inc.MessageType);
                    break;
            }
        }

        #endregion

        #region utils methods

        /// <summary>
        /// Copies every byte from the current read position to the end and deserializes it into a
        /// new T. For example, if 2 bytes of a 20-byte message have been read, the remaining 18 are
        /// used.
        /// </summary>
        internal static T GetObject<T>(NetIncomingMessage inc) where T : new()
        {
            var dataBytes = new byte[inc.LengthBytes - inc.PositionInBytes];
            inc.ReadBytes(dataBytes, 0, inc.LengthBytes - inc.PositionInBytes);

            var result = new T();
            using (var dataStream = new MemoryStream(dataBytes))
            {
                _serializer.Deserialize(dataStream, result, typeof (T));
            }

            return result;
        }

        /// <summary>
        /// Same as GetObject, but the remaining bytes are a GZip stream that is decompressed before
        /// deserializing.
        /// </summary>
        internal static T GetObjectZipped<T>(NetIncomingMessage inc) where T : new()
        {
            var dataBytes = new byte[inc.LengthBytes - inc.PositionInBytes];
            inc.ReadBytes(dataBytes, 0, inc.LengthBytes - inc.PositionInBytes);

            var result = new T();
            using (var dataStream = new MemoryStream(dataBytes))
            using (var zipStream = new GZipStream(dataStream, CompressionMode.Decompress))
            {
                _serializer.Deserialize(zipStream, result, typeof(T));
            }

            return result;
        }

        /// <summary>
        /// Returns false and leaves the message untouched when no token is set. Otherwise it
        /// returns the result of Lidgren's in-place encryption.
        /// </summary>
        private static bool Encrypt(NetOutgoingMessage message)
        {
            if (string.IsNullOrEmpty(_token))
                return false;

            var xTea = new NetXtea(_token);

            return message.Encrypt(xTea);
        }

        /// <summary>
        /// Mirrors Encrypt: it decrypts in place only when a token is set.
        /// </summary>
        private static bool Decrypt(NetIncomingMessage message)
        {
            if (string.IsNullOrEmpty(_token))
                return false;

            var xTea = new NetXtea(_token);

            return message.Decrypt(xTea);
        }


        #endregion
    }
}
