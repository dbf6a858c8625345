// Stand-in for the game server: the state it keeps in memory per device id (player, buildings, processes, boosts, champions, events) and per server (raids, chat).
using System;
using System.Collections.Generic;
using Lidgren.Network;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Chat;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.Events;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;

namespace SollaRix.GameServer
{
    /// <summary>
    /// Everything the server knows about one device. Tests read or change it under
    /// GameServer.SyncRoot; replies are computed from it when a request arrives.
    /// </summary>
    public sealed class Device
    {
        public Device(string deviceId)
        {
            DeviceId = deviceId;
        }

        public string DeviceId { get; }

        /// <summary>Id, nickname (Login), ProfileState, CurrentLevel, Rating, Gold, Mana, Crystals, Energy, ...</summary>
        public PlayerContainer Player { get; } = new PlayerContainer();

        public DateTime ShieldEnds;
        public int ShieldId;
        public readonly Dictionary<int, DateTime> ShieldCooldownEnds = new Dictionary<int, DateTime>();

        /// <summary>Finished buildings; Gold and Mana of the town hall live in Player, storages keep theirs in Amount.</summary>
        public readonly List<TbBuiltContainer> Buildings = new List<TbBuiltContainer>();
        public readonly List<BuildProcess> Processes = new List<BuildProcess>();
        public readonly List<int> Damaged = new List<int>();
        public readonly List<BoostRecord> Boosts = new List<BoostRecord>();
        public readonly List<ChampionRecord> Champions = new List<ChampionRecord>();
        public readonly List<ChampionGraveLocationContainer> Graves = new List<ChampionGraveLocationContainer>();
        public readonly List<EventItemContainer> Events = new List<EventItemContainer>();
        public string PushToken;

        /// <summary>Mines have produced up to this time; the parts of a unit not yet produced, by client id.</summary>
        public DateTime ProducedAt;
        public readonly Dictionary<int, double> Produced = new Dictionary<int, double>();

        /// <summary>The PvE maps raided: best stars and the town hall's gold and mana left, by map id.</summary>
        public readonly Dictionary<int, MapGeneralInfoContainer> PveMaps = new Dictionary<int, MapGeneralInfoContainer>();

        /// <summary>The PvE maps' buildings as raided, by map id: each storage keeps what is left in it.</summary>
        public readonly Dictionary<int, TbBuiltContainer[]> PveBuildings = new Dictionary<int, TbBuiltContainer[]>();

        /// <summary>The opponent last elected for this device, locked for it until unlocked or raided.</summary>
        public Device Opponent;

        /// <summary>The link the device logged in on, or null while it is offline.</summary>
        public NetConnection Connection { get; internal set; }
    }

    /// <summary>A building under construction or upgrade: Dev.TowerBuildingId is the catalog id it will have.</summary>
    public sealed class BuildProcess
    {
        public TBDevContainer Dev;
        public DateTime Start;
        public TimeSpan Duration;
    }

    public sealed class BoostRecord
    {
        public int CatalogId;
        public int ClientId;
        public DateTime Start;
        public TimeSpan Duration;
    }

    /// <summary>A champion prepared in a tavern or upgraded in a forge; Champion.PreparationStart is when it began.</summary>
    public sealed class ChampionRecord
    {
        public PlayerChampionContainer Champion;
        public TimeSpan Duration;
        public bool Upgrade;
    }

    public sealed class RaidRecord
    {
        public int Id;
        public int AttackerId;
        public int DefenderId;
        public DateTime Date;
        public TotalRaidContainer Total;
    }

    /// <summary>Server-wide state: raids, chat history and the id counters.</summary>
    public sealed class WorldState
    {
        public readonly Dictionary<string, Device> Devices = new Dictionary<string, Device>();
        public readonly List<RaidRecord> Raids = new List<RaidRecord>();
        public readonly List<ChatMessageContainer> Chat = new List<ChatMessageContainer>();
        public int NextPlayerId = 1;
        public int NextRaidId = 1;
        public int NextEventId = 1;
        public int NextChampionId = 1;
        public int NextGraveId = 1;
    }
}
