using System;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Threading;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network;
using SollaRix.Example;
using UnityEngine;

namespace SollaRix.Tests.Game
{
    /// <summary>
    /// Starts the game as the example does, against the game server stand-in run in-process on a
    /// free loopback port, with a device id of its own.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        static readonly object OneGameAtATime = new object();

        public readonly GameServer.GameServer Server;
        public readonly string DeviceId = "device-" + Guid.NewGuid().ToString("N");
        public GameLogic Logic;

        public GameSession()
        {
            Monitor.Enter(OneGameAtATime);
            EngineLoop.Reset();
            Debug.WriteToConsole = false;
            Server = new GameServer.GameServer(0);
            Server.Log = null;
            Server.Start();
            SystemInfo.deviceUniqueIdentifier = DeviceId;
        }

        /// <summary>
        /// A player who has registered before: the castle opens without the nickname screen.
        /// </summary>
        public GameSession Registered(string nickname = "Knight")
        {
            lock (Server.SyncRoot)
            {
                var player = Server.GetOrCreateDevice(DeviceId).Player;
                player.Login = nickname;
                player.ProfileState = 1;
            }
            return this;
        }

        /// <summary>
        /// Starts the game for a registered player whose server state the setups change first, and
        /// runs it until the castle is loaded.
        /// </summary>
        public static GameSession OpenCastle(params Action<GameServer.Device>[] setups)
        {
            var game = new GameSession().Registered();
            try
            {
                lock (game.Server.SyncRoot)
                    foreach (var setup in setups)
                        setup(game.Server.GetOrCreateDevice(game.DeviceId));
                game.Start().UntilCastleLoaded();
                game.Frames(3);
                return game;
            }
            catch
            {
                game.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Runs until the player's castle has loaded.
        /// </summary>
        public GameSession UntilCastleLoaded()
        {
            var loaded = false;
            CityBuilderController.Instance.PlayerMapLoadComplete += () => loaded = true;
            RunUntil(() => loaded);
            return this;
        }

        /// <summary>
        /// The game starts over, as the lost connection screen's retry does: a new login with the
        /// same device id, run until the castle is loaded.
        /// </summary>
        public GameSession Relogin()
        {
            Client.Network.Scenarios.PlayerIdentityScenario.Instance.Restart();
            Frames(1);
            UntilCastleLoaded();
            Frames(3);
            return this;
        }

        /// <summary>
        /// Reads this device's state on the server.
        /// </summary>
        public T OnServer<T>(Func<GameServer.Device, T> read)
        {
            lock (Server.SyncRoot)
                return read(Server.GetDevice(DeviceId));
        }

        public GameSession Start(bool tutorial = false)
        {
            Logic = Scene.Load("127.0.0.1", Server.Port, tutorial);
            NetworkLogic.Instance.SendIntervalMs = 0;
            return this;
        }

        /// <summary>
        /// Runs frames until the condition holds; the network answers in real time.
        /// </summary>
        public void RunUntil(Func<bool> condition, double seconds = 20)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("The game did not get there in " + seconds + " s. Its log:\n"
                        + string.Join("\n", Debug.Entries.Where(e => e.type != LogType.Log).Select(e => e.ToString())));
                EngineLoop.Frame(1f / 30);
                Thread.Sleep(2);
            }
        }

        public void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineLoop.Frame(1f / 30);
                Thread.Sleep(2);
            }
        }

        public void Dispose()
        {
            try
            {
                EngineLoop.Reset();
                Server.Dispose();
            }
            finally
            {
                Monitor.Exit(OneGameAtATime);
            }
        }
    }
}
