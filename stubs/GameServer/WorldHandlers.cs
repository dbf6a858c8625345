// Stand-in for the game server: reference and sequence tables, maps (PvE and the player's), opponent election, raids and replays, chat.
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Services;
using SollaRix.Services.Containers.Chat;
using SollaRix.Services.Containers.Events.Raid;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.OpponentElection;
using SollaRix.Services.Containers.Raid;
using SollaRix.Services.Containers.Raid.Maps;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.References.CommonProperties;
using SollaRix.Services.Containers.References.Gems;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Chat;
using SollaRix.Services.Enums.CommonProperties;
using SollaRix.Services.Enums.Map;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.OpponentsElection;
using SollaRix.Services.Enums.Raid;
using SollaRix.Services.Enums.References;
using SollaRix.Services.Enums.Sequences;
using SollaRix.Services.Enums.TowerBuildings;
using V4Map = SollaRix.Services.MapFormats.v4.Map;

namespace SollaRix.GameServer
{
    public sealed partial class GameServer
    {
        private void Sequences(Request r)
        {
            // The client takes .Length of the list, so it must never be empty (the data file has items).
            if ((SequenceOpTypes)r.Sub == SequenceOpTypes.GetSequencesMainTable)
                Reply(r, new SequenceItemListContainer { SequenceItemListContainers = Data.Sequences, OpResult = OperationResult.Ok });
            else Unhandled(r);
        }

        private void References(Request r)
        {
            var ok = OperationResult.Ok;
            switch ((ReferencesOpTypes)r.Sub)
            {
                case ReferencesOpTypes.GetGemResourceSigments: Reply(r, new GemResSigmentsInfoContainer { GemResSigmentItemContainers = Data.GemResourceSegments.ToList(), OpResult = ok }); return;
                case ReferencesOpTypes.GetGemTimeSigments: Reply(r, new GemTimeSigmentsInfoContainer { GemTimeSigmentItemContainers = Data.GemTimeSegments.ToList(), OpResult = ok }); return;
                case ReferencesOpTypes.GetStoragesLimits: Reply(r, new StorageRobberyLimitListContainer { Entries = Data.StorageLimits, OpResult = ok }); return;
                case ReferencesOpTypes.GetShields: Reply(r, new ShieldListContainer { ShieldEntryContainers = Data.Shields, OpResult = ok }); return;
                case ReferencesOpTypes.GetCharsInTowerBuildings: Reply(r, new TowerBuildingCharInfoContainer { TowerBuildingCharItemContainers = Data.CharsInBuildings, OpResult = ok }); return;
                case ReferencesOpTypes.GetCommonProperties: Reply(r, new CommonPropertyListContainer { CommonPropertEntryContainersList = Data.CommonProperties.ToList(), OpResult = ok }); return;
                case ReferencesOpTypes.GetTrapsCatalog: Reply(r, new TrapsDataCatalogContainer { Entries = Data.Traps, OpResult = ok }); return;
                default: Unhandled(r); return;
            }
        }

        private void Map(Request r)
        {
            switch ((MapOpTypes)r.Sub)
            {
                case MapOpTypes.GetPveMapsNamesNew:
                    if (!Need(r)) return;
                    Reply(r, new MapNamesListContainer { MapNames = Data.PveMaps.Select(m => Listed(r.Device, m)).ToArray(), OpResult = OperationResult.Ok });
                    return;
                case MapOpTypes.GetPveMapByNameNew:
                {
                    if (!Need(r)) return;
                    var name = Read<MapContainer>(r).MapName;
                    var m = Array.Find(Data.PveMaps, x => x.MapName == name);
                    if (m == null) { Reply(r, new PveRaidMapContainer { MapName = name, OpResult = OperationResult.Error, DebugMessage = "No PvE map " + name }); return; }
                    var built = PveBuildings(r.Device, m);
                    var map = ToMap(m.MapName, built, new TBDevContainer[0]);
                    map.WayPoints = m.WayPoints;
                    var left = PveMap(r.Device, m);
                    Reply(r, new PveRaidMapContainer
                    {
                        MapId = m.MapId, MapName = m.MapName, MapGold = left.Gold, MapMana = left.Mana, Map = map,
                        BuiltList = new TBBuiltListContainer { TbBuiltContainers = built, OpResult = OperationResult.Ok },
                        DevList = new TBDevListContainer { TbDevContainers = new TBDevContainer[0], OpResult = OperationResult.Ok },
                        OpResult = OperationResult.Ok
                    });
                    return;
                }
                case MapOpTypes.Get:
                    if (!Need(r)) return;
                    Promote(r.Device);
                    Reply(r, new MapContainer { MapName = "Player map", Map = ToMap("Player map", r.Device.Buildings.ToArray(), r.Device.Processes.Select(Timed).ToArray()), OpResult = OperationResult.Ok });
                    return;
                default: Unhandled(r); return;
            }
        }

        /// <summary>The PvE map as the device left it: its best stars and the gold and mana still to loot.</summary>
        private static MapGeneralInfoContainer PveMap(Device d, PveMapData m)
        {
            MapGeneralInfoContainer info;
            if (!d.PveMaps.TryGetValue(m.MapId, out info))
                d.PveMaps.Add(m.MapId, info = new MapGeneralInfoContainer { MapId = m.MapId, MapName = m.MapName, Gold = m.Gold, Mana = m.Mana, CompaignOrder = m.CompaignOrder, OpResult = OperationResult.Ok });
            return info;
        }

        /// <summary>
        /// The map as the battle map lists it: the loot left is the town hall's and the storages'
        /// (the game takes a raid's whole loot off it).
        /// </summary>
        private MapGeneralInfoContainer Listed(Device d, PveMapData m)
        {
            var left = PveMap(d, m);
            var built = PveBuildings(d, m);
            return new MapGeneralInfoContainer
            {
                MapId = left.MapId, MapName = left.MapName, CompaignOrder = left.CompaignOrder, StarsAmount = left.StarsAmount, OpResult = left.OpResult,
                Gold = left.Gold + built.Where(b => b.TbType == TbTypes.GoldStorage).Sum(b => b.Amount),
                Mana = left.Mana + built.Where(b => b.TbType == TbTypes.ManaStorage).Sum(b => b.Amount)
            };
        }

        /// <summary>The PvE map's buildings as the device left them.</summary>
        private TbBuiltContainer[] PveBuildings(Device d, PveMapData m)
        {
            TbBuiltContainer[] built;
            if (!d.PveBuildings.TryGetValue(m.MapId, out built))
                d.PveBuildings.Add(m.MapId, built = m.Buildings.Select(Built).ToArray());
            return built;
        }

        /// <summary>
        /// A map from buildings: structure types are catalog titles, the start is the portal. Way
        /// points need the layout assets, which only the client has, so none are sent.
        /// </summary>
        private V4Map ToMap(string name, TbBuiltContainer[] built, TBDevContainer[] devs)
        {
            var all = built.Select(b => new { Id = b.TowerBuildingClientId, Catalog = b.TowerBuildingServerId, b.Position, b.Rotation })
                .Concat(devs.Select(p => new { Id = p.ClientId, Catalog = p.TowerBuildingId, p.Position, p.Rotation }))
                .Select(x => new { Item = Data.Item(x.Catalog), S = new Structure { Id = (ushort)x.Id, Position = x.Position, Rotation = x.Rotation, Type = Data.Item(x.Catalog).Title } })
                .ToList();
            Func<TbTypes, bool> tile = t => t == TbTypes.StraightTile || t == TbTypes.LTurnTile || t == TbTypes.TTurnTile || t == TbTypes.Portal;
            var start = all.FirstOrDefault(x => x.Item.TowerBuildingType == TbTypes.Portal);
            return new V4Map
            {
                Name = name,
                Size = MapSize(),
                SkyboxType = Data.Property(CommonPropertyId.PLAYER_DEFAULT_MAP_SKYBOX_TYPE, null),
                StartPosition = start != null ? start.S.Position : IntVector2.Zero,
                Tiles = all.Where(x => tile(x.Item.TowerBuildingType)).Select(x => x.S).ToArray(),
                Traps = all.Where(x => x.Item.TowerBuildingType == TbTypes.Trap).Select(x => x.S).ToArray(),
                Buildings = all.Where(x => !tile(x.Item.TowerBuildingType) && x.Item.TowerBuildingType != TbTypes.Trap).Select(x => x.S).ToArray(),
                WayPoints = new Pointer[0]
            };
        }

        private IntVector2 MapSize()
        {
            return new IntVector2(Data.IntProperty(CommonPropertyId.PLAYER_DEFAULT_MAP_SIZE_X, 20), Data.IntProperty(CommonPropertyId.PLAYER_DEFAULT_MAP_SIZE_Z, 20));
        }

        /// <summary>The device's castle as another player sees it before a raid.</summary>
        private CommonMapContainer CommonMap(Device d)
        {
            Promote(d);
            return new CommonMapContainer
            {
                MapName = d.Player.Login,
                SkyboxType = Data.Property(CommonPropertyId.PLAYER_DEFAULT_MAP_SKYBOX_TYPE, null),
                Size = MapSize(),
                BuiltBuildings = d.Buildings.ToArray(),
                DevBuildings = d.Processes.Select(Timed).ToArray(),
                DamagedBuildingsClientIds = d.Damaged.ToArray(),
                ChampionGraves = d.Graves.ToArray(),
                OpResult = OperationResult.Ok
            };
        }

        /// <summary>
        /// Another device's castle: one with a nickname and no shield, not locked for another
        /// attacker, the nearest in rating, other than the one shown last if there is one; it is
        /// locked for the attacker until unlocked or raided. With none, the reply has no
        /// PlayerLogin, which the client reads as "no opponent". The search costs the lookup price,
        /// or the attacker's shield.
        /// </summary>
        private void Opponent(Request r)
        {
            var me = r.Device;
            switch ((OpElectTypes)r.Sub)
            {
                case OpElectTypes.GetRandomOppFromRange:
                case OpElectTypes.GetRandomOpp:
                {
                    // An attacker under a shield gives it up for the search instead of paying, as the
                    // client does.
                    if (me.ShieldEnds > Now) me.ShieldEnds = Now;
                    else LookupCharge(me, Read<OpponentQueryContainer>(r).ReplenishResources);
                    var last = me.Opponent;
                    me.Opponent = null;
                    var other = _world.Devices.Values
                        .Where(d => d != me && !string.IsNullOrEmpty(d.Player.Login) && d.ShieldEnds <= Now && !_world.Devices.Values.Any(x => x.Opponent == d))
                        .OrderBy(d => d == last).ThenBy(d => Math.Abs(d.Player.Rating - me.Player.Rating)).ThenBy(d => d.Player.Id)
                        .FirstOrDefault();
                    me.Opponent = other;
                    if (other == null) { Reply(r, new PlayerRaidMapContainer { OpResult = OperationResult.Warning, DebugMessage = "No opponent" }); return; }
                    Reply(r, new PlayerRaidMapContainer
                    {
                        PlayerId = other.Player.Id, PlayerLogin = other.Player.Login, PlayerRating = other.Player.Rating, PlayerLevel = other.Player.CurrentLevel,
                        MapGold = other.Player.Gold, MapMana = other.Player.Mana, CommonMap = CommonMap(other), OpResult = OperationResult.Ok
                    });
                    return;
                }
                case OpElectTypes.UnlockOpponent:
                    me.Opponent = null;
                    Reply(r, new OpponentQueryContainer { OpResult = OperationResult.Ok });
                    return;
                default: Unhandled(r); return;
            }
        }

        /// <summary>
        /// The client pays the town hall's lookup price before asking: in gold from its stores, or
        /// (ReplenishResources) all town hall gold plus the shortfall in gems.
        /// </summary>
        private void LookupCharge(Device d, bool replenish)
        {
            var hall = TownHall(d);
            int price = hall != null ? hall.OpponentLookupPrice : 0;
            if (replenish && price > d.Player.Gold && Data.ResourcePriceLevels().Length > 0)
            {
                d.Player.Crystals = Math.Max(0, d.Player.Crystals - (int)ResourcePrice(price - d.Player.Gold));
                d.Player.Gold = 0;
            }
            else Charge(d, (int)ResourceTypes.Gold, price);
        }

        private void Raid(Request r)
        {
            var me = r.Device;
            switch ((RaidOpTypes)r.Sub)
            {
                case RaidOpTypes.Start:
                {
                    var q = Read<RaidStartContainer>(r);
                    q.RaidId = _world.NextRaidId++;
                    q.OpResult = OperationResult.Ok;
                    Reply(r, q);
                    return;
                }
                case RaidOpTypes.Complete:
                {
                    var t = Read<TotalRaidContainer>(r);
                    var raid = CompleteRaid(me, t);
                    Reply(r, new TotalRaidContainer { RaidId = raid.Id, PlayerId = t.PlayerId, StarsAmount = t.StarsAmount, ObtainedRating = t.ObtainedRating, OpResult = OperationResult.Ok });
                    return;
                }
                case RaidOpTypes.GetReplayData:
                {
                    int id = Read<RaidReplayRequestContainer>(r).RaidId;
                    var raid = _world.Raids.Find(x => x.Id == id);
                    Reply(r, raid != null ? Replay(raid) : new ReplayRaidMapContainer { RaidId = id, OpResult = OperationResult.Error, DebugMessage = "No raid " + id });
                    return;
                }
                case RaidOpTypes.EnergySpent:
                {
                    var q = Read<SpentEnergyContainer>(r);
                    me.Player.Energy = Math.Max(0f, me.Player.Energy - q.Energy);
                    me.Player.LastEnergyUpdateTime = Now;
                    q.OpResult = OperationResult.Ok;
                    Reply(r, q);
                    return;
                }
                case RaidOpTypes.InstantEnergyRestore:
                {
                    var q = Read<InstantEnergyRestoreContainer>(r);
                    var hall = TownHall(me);
                    if (q.Gems > me.Player.Crystals) Fail(q, "Not enough crystals");
                    else
                    {
                        me.Player.Crystals -= q.Gems;
                        me.Player.Energy = Math.Min(hall != null ? hall.MaxEnergy : float.MaxValue, me.Player.Energy + q.Energy);
                        me.Player.LastEnergyUpdateTime = Now;
                        q.OpResult = OperationResult.Ok;
                    }
                    Reply(r, q);
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        /// <summary>
        /// Records the raid and releases the attacker's opponent. A PvE raid (one without
        /// CommonMap, on a map id) keeps the map's best stars and takes its loot off what is left.
        /// A PvP raid on a known player also reaches the defender: loot and rating move, damaged
        /// buildings and champion graves are kept, and an event is added (and pushed if the
        /// defender is online).
        /// </summary>
        private RaidRecord CompleteRaid(Device attacker, TotalRaidContainer t)
        {
            var raid = new RaidRecord { Id = t.RaidId > 0 ? t.RaidId : _world.NextRaidId++, AttackerId = attacker.Player.Id, Date = Now, Total = t };
            _world.Raids.RemoveAll(x => x.Id == raid.Id);
            _world.Raids.Add(raid);
            var a = attacker.Player;
            int gold = (t.LootedBuildings ?? new List<RobberryContainer>()).Where(l => l.ResourceType == ResourceTypes.Gold).Sum(l => l.Loot);
            int mana = (t.LootedBuildings ?? new List<RobberryContainer>()).Where(l => l.ResourceType == ResourceTypes.Mana).Sum(l => l.Loot);
            Refund(attacker, (int)ResourceTypes.Gold, gold);
            Refund(attacker, (int)ResourceTypes.Mana, mana);
            a.Rating += t.ObtainedRating;
            a.Experience += t.ObtainedExpirience;
            attacker.Opponent = null;
            var pve = t.CommonMap == null ? Array.Find(Data.PveMaps, m => m.MapId == t.PlayerId) : null;
            if (pve != null)
            {
                // A storage's loot comes off that storage, the rest off the town hall's share.
                var left = PveMap(attacker, pve);
                var built = PveBuildings(attacker, pve);
                left.StarsAmount = Math.Max(left.StarsAmount, t.StarsAmount);
                foreach (var l in t.LootedBuildings ?? new List<RobberryContainer>())
                {
                    var storage = Array.Find(built, b => b.TowerBuildingClientId == l.RobberryTbClientId && (b.TbType == TbTypes.GoldStorage || b.TbType == TbTypes.ManaStorage));
                    if (storage != null) storage.Amount = Math.Max(0, storage.Amount - l.Loot);
                    else if (l.ResourceType == ResourceTypes.Gold) left.Gold = Math.Max(0, left.Gold - l.Loot);
                    else if (l.ResourceType == ResourceTypes.Mana) left.Mana = Math.Max(0, left.Mana - l.Loot);
                }
            }

            var defender = t.CommonMap == null ? null : _world.Devices.Values.FirstOrDefault(d => d.Player.Id == t.PlayerId && d != attacker);
            if (defender == null) return raid;
            raid.DefenderId = defender.Player.Id;
            var p = defender.Player;
            Charge(defender, (int)ResourceTypes.Gold, gold);
            Charge(defender, (int)ResourceTypes.Mana, mana);
            p.Rating = Math.Max(0, p.Rating - t.ObtainedRating);
            foreach (int id in t.DamagedBuildingsClientIds ?? new List<int>())
                if (!defender.Damaged.Contains(id)) defender.Damaged.Add(id);
            foreach (var g in t.ChampionGraves ?? new List<ChampionGraveContainer>())
                defender.Graves.Add(new SollaRix.Services.Containers.Champions.ChampionGraveLocationContainer
                {
                    Id = _world.NextGraveId++, ChampionCatalogId = g.ChampionsCatalogId, Position = g.Position, Rotation = g.Rotation, OpResult = OperationResult.Ok
                });
            AddEvent(defender, new EventRaidInfoContainer
            {
                RaidId = raid.Id, AttackerId = a.Id, DefenderId = p.Id, AttackerNickname = a.Login, DefenderNickname = p.Login,
                AttackerLevel = a.CurrentLevel, DefenderLevel = p.CurrentLevel, AttackerRating = a.Rating, DefenderRating = p.Rating,
                AttackerRatingDiff = t.ObtainedRating, DefenderRatingDiff = -t.ObtainedRating, AttackerStars = t.StarsAmount, SpentTime = t.SpentTime,
                MinedGold = gold, MinedMana = mana, RaidDateTime = Now, AttackerEnergy = t.AttackerEnergy, AttackerMaxEnergy = t.AttackerMaxEnergy,
                AttackerTownHallLevel = t.AttackerTownHallLevel, UsedChampions = t.UsedChampions,
                DamagedBuildingsClientIds = (t.DamagedBuildingsClientIds ?? new List<int>()).ToList(), OpResult = OperationResult.Ok
            });
            return raid;
        }

        private ReplayRaidMapContainer Replay(RaidRecord raid)
        {
            var t = raid.Total;
            Func<int, ReplayPlayerInfoContainer> who = id =>
            {
                var d = _world.Devices.Values.FirstOrDefault(x => x.Player.Id == id);
                return d == null ? new ReplayPlayerInfoContainer { Id = id } : new ReplayPlayerInfoContainer { Id = id, Login = d.Player.Login, Rating = d.Player.Rating, Level = d.Player.CurrentLevel };
            };
            return new ReplayRaidMapContainer
            {
                RaidId = raid.Id, Attacker = who(raid.AttackerId), Defender = who(raid.DefenderId != 0 ? raid.DefenderId : t.PlayerId),
                Resources = t.Resources, Commands = t.Commands, LootedBuildings = t.LootedBuildings, AvailableGold = t.AvailableGold, AvailableMana = t.AvailableMana,
                TownHallGold = t.TownHallGold, TownHallMana = t.TownHallMana, RoadblockTiles = t.RoadblockTiles, UsedChampions = t.UsedChampions,
                AvailableChampions = t.AvailableChampions, CommonMap = t.CommonMap, OpResult = OperationResult.Ok
            };
        }

        /// <summary>A message from a player on another client: kept like the others and pushed to every online player.</summary>
        public void Say(string nickname, string message)
        {
            lock (SyncRoot)
            {
                var m = new ChatMessageContainer { DropDateTime = Now, PlayerNickname = nickname, ChatMessage = message, OpResult = OperationResult.Ok };
                _world.Chat.Add(m);
                if (_world.Chat.Count > 100) _world.Chat.RemoveAt(0);
                foreach (var d in _world.Devices.Values)
                    Push(d, OperationTypes.Chat, (byte)ChatOpTypes.NewMessage, m, Channels.Chat);
            }
        }

        /// <summary>Messages are kept (the last 100) and pushed to every other online player.</summary>
        private void Chat(Request r)
        {
            switch ((ChatOpTypes)r.Sub)
            {
                case ChatOpTypes.SendMessage:
                {
                    var q = Read<ChatMessageContainer>(r);
                    var m = new ChatMessageContainer { DropDateTime = Now, PlayerNickname = r.Device.Player.Login, ChatMessage = q.ChatMessage, OpResult = OperationResult.Ok };
                    _world.Chat.Add(m);
                    if (_world.Chat.Count > 100) _world.Chat.RemoveAt(0);
                    foreach (var d in _world.Devices.Values.Where(d => d != r.Device))
                        Push(d, OperationTypes.Chat, (byte)ChatOpTypes.NewMessage, m, Channels.Chat);
                    Reply(r, m);
                    return;
                }
                case ChatOpTypes.GetAllChat:
                    // Always a success: the client asks again at once after any other result.
                    Reply(r, new ChatMessagesListContainer { ChatMessageContainerList = _world.Chat.Skip(Math.Max(0, _world.Chat.Count - 30)).ToList(), OpResult = OperationResult.Ok });
                    return;
                default: Unhandled(r); return;
            }
        }
    }
}
