// Stand-in for the game server: building requests (progress, finished, damage, build, upgrade, finish, cancel, harvest), boosts, and the resource stores they charge.
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Services.Algorithms.Resources;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Boost;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Completed;
using SollaRix.Services.Containers.TowerBuildings.Damage;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Boost;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Gems;

namespace SollaRix.GameServer
{
    public sealed partial class GameServer
    {
        private void Buildings(Request r)
        {
            var d = r.Device;
            Promote(d);
            switch ((TbDevelopOpTypes)r.Sub)
            {
                case TbDevelopOpTypes.GetProcesses:
                    Reply(r, new TBDevListContainer { TbDevContainers = d.Processes.Select(Timed).ToArray(), OpResult = OperationResult.Ok });
                    return;
                case TbDevelopOpTypes.GetListOfBuilt:
                    Reply(r, new TBBuiltListContainer { TbBuiltContainers = d.Buildings.ToArray(), OpResult = OperationResult.Ok });
                    return;
                case TbDevelopOpTypes.GetDamagedBuildings:
                    Reply(r, new StructuresDamageListContainer { DamagedBuildingsClientIds = d.Damaged.ToList(), OpResult = OperationResult.Ok });
                    return;
                case TbDevelopOpTypes.RepairAllBuildings:
                    // The client sends this once it has the damage list; it repairs the buildings itself.
                    d.Damaged.Clear();
                    Reply(r, new EmptyContainer { OpResult = OperationResult.Ok });
                    return;
                case TbDevelopOpTypes.StartMultiBuild:
                    Reply(r, MultiBuild(d, Read<TbMultiDevProcessContainer>(r)));
                    return;
                case TbDevelopOpTypes.StartBuild:
                case TbDevelopOpTypes.Upgrade:
                    // The client sends its upgrade under one sub-op and waits for the reply under Upgrade.
                    Reply(r, Upgrade(d, Read<TBDevProccesContainer>(r)), (byte)TbDevelopOpTypes.Upgrade);
                    return;
                case TbDevelopOpTypes.FinishBuild:
                    Reply(r, Finish(d, Read<TBDevProccesContainer>(r)));
                    return;
                case TbDevelopOpTypes.Cancel:
                    Reply(r, Cancel(d, Read<TBDevProccesContainer>(r)));
                    return;
                case TbDevelopOpTypes.Harvest:
                {
                    // As the client does: what the mine holds goes into the storages as far as they
                    // have room, the rest stays in the mine (echoing the ids releases its proxy).
                    var q = Read<TBDevProccesContainer>(r);
                    var mine = d.Buildings.Find(b => b.TowerBuildingClientId == q.ClientId);
                    if (mine != null)
                    {
                        var slots = Storages(d, mine.ResourceType);
                        int take = Math.Min(mine.Amount, slots.Sum(s => s.Capacity - s.Quantity));
                        mine.Amount -= take;
                        Refund(d, (int)mine.ResourceType, take);
                    }
                    Reply(r, new TBDevContainer { TowerBuildingId = q.TowerBuildingCatalogId, ClientId = q.ClientId, OpResult = mine != null ? OperationResult.Ok : OperationResult.Error });
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        /// <summary>New buildings start a construction process; moves change position and rotation.</summary>
        private TbMultiDevProcessContainer MultiBuild(Device d, TbMultiDevProcessContainer q)
        {
            q.OpResult = OperationResult.Ok;
            foreach (var n in q.TbDevProccesContainers ?? new List<TBDevProccesContainer>())
            {
                var item = Data.Item(n.TowerBuildingCatalogId);
                if (item == null || HasClientId(d, n.ClientId))
                {
                    n.OpResult = OperationResult.Error;
                    q.OpResult = OperationResult.Warning;
                    continue;
                }
                Charge(d, item.BuildPriceResourceTypeId, item.BuildPrice, q.ReplenishMissingResources);
                d.Processes.Add(new BuildProcess
                {
                    Start = Now,
                    Duration = item.BuildTime,
                    Dev = new TBDevContainer { TowerBuildingId = item.TowerBuildingId, ClientId = n.ClientId, Position = n.Position, Rotation = n.Rotation, TbOperation = TbOperations.Construction }
                });
                n.OpResult = OperationResult.Ok;
                n.TbDevelopResultType = TbDevelopResultTypes.Success;
            }
            foreach (var m in q.TBMoveContainers ?? new List<TBMoveContainer>())
            {
                var b = d.Buildings.Find(x => x.TowerBuildingClientId == m.ClientId);
                var p = d.Processes.Find(x => x.Dev.ClientId == m.ClientId);
                if (b != null) { b.Position = m.Position; b.Rotation = m.Rotation; }
                else if (p != null) { p.Dev.Position = m.Position; p.Dev.Rotation = m.Rotation; }
                m.OpResult = b != null || p != null ? OperationResult.Ok : OperationResult.Error;
            }
            Promote(d);
            return q;
        }

        /// <summary>The finished building becomes an upgrade process towards its catalog item's next level.</summary>
        private TBDevProccesContainer Upgrade(Device d, TBDevProccesContainer q)
        {
            var b = d.Buildings.Find(x => x.TowerBuildingClientId == q.ClientId);
            var next = b != null ? Data.Item(Data.Item(b.TowerBuildingServerId).NextLevelId) : null;
            if (b == null) return Result(q, OperationResult.Error, TbDevelopResultTypes.IdError, "No finished building " + q.ClientId);
            if (next == null) return Result(q, OperationResult.Error, TbDevelopResultTypes.ThereAreNoAvailableStructuresInSequences, "Top level already");
            Charge(d, next.BuildPriceResourceTypeId, next.BuildPrice, q.ReplenishResources);
            d.Buildings.Remove(b);
            d.Processes.Add(new BuildProcess
            {
                Start = Now,
                Duration = next.BuildTime,
                Dev = new TBDevContainer { TowerBuildingId = next.TowerBuildingId, ClientId = b.TowerBuildingClientId, Amount = b.Amount, Position = b.Position, Rotation = b.Rotation, TbOperation = TbOperations.Upgrade }
            });
            Promote(d);
            return Result(q, OperationResult.Ok, TbDevelopResultTypes.Success, null);
        }

        /// <summary>Instant finish charges the remaining time in crystals (GemsMath); an already finished building is confirmed.</summary>
        private TBDevProccesContainer Finish(Device d, TBDevProccesContainer q)
        {
            var p = d.Processes.Find(x => x.Dev.ClientId == q.ClientId && x.Dev.TowerBuildingId == q.TowerBuildingCatalogId);
            if (p == null)
            {
                bool done = d.Buildings.Exists(b => b.TowerBuildingClientId == q.ClientId && b.TowerBuildingServerId == q.TowerBuildingCatalogId);
                return done ? Result(q, OperationResult.Ok, TbDevelopResultTypes.Success, null)
                            : Result(q, OperationResult.Error, TbDevelopResultTypes.IdError, "No process " + q.ClientId + " towards " + q.TowerBuildingCatalogId);
            }
            if (!q.Instant) return Result(q, OperationResult.Error, TbDevelopResultTypes.IdError, "Process not over yet");
            var remains = Timed(p).BuildTimeRemains;
            int price = TimePrice(remains);
            if (price > d.Player.Crystals) return Result(q, OperationResult.Error, TbDevelopResultTypes.NotEnoughResources, "Not enough crystals: " + price + " needed");
            d.Player.Crystals -= price;
            p.Duration = Now - p.Start;
            Promote(d);
            return Result(q, OperationResult.Ok, TbDevelopResultTypes.Success, null);
        }

        /// <summary>Cancelling refunds half the price: a construction disappears, an upgrade returns to its previous level.</summary>
        private TBDevProccesContainer Cancel(Device d, TBDevProccesContainer q)
        {
            var p = d.Processes.Find(x => x.Dev.ClientId == q.ClientId);
            if (p == null) return Result(q, OperationResult.Error, TbDevelopResultTypes.IdError, "No process " + q.ClientId);
            var item = Data.Item(p.Dev.TowerBuildingId);
            var prev = Data.PreviousLevel(p.Dev.TowerBuildingId);
            d.Processes.Remove(p);
            if (p.Dev.TbOperation == TbOperations.Upgrade && prev != null)
                d.Buildings.Add(new TbBuiltContainer
                {
                    TowerBuildingServerId = prev.TowerBuildingId, TowerBuildingClientId = p.Dev.ClientId, TbType = prev.TowerBuildingType,
                    ResourceType = prev.ResourceType, Amount = p.Dev.Amount, Position = p.Dev.Position, Rotation = p.Dev.Rotation
                });
            else
                d.Damaged.Remove(p.Dev.ClientId);
            Refund(d, item.BuildPriceResourceTypeId, item.BuildPrice / 2);
            return Result(q, OperationResult.Ok, TbDevelopResultTypes.Canceled, null);
        }

        private static TBDevProccesContainer Result(TBDevProccesContainer q, OperationResult result, TbDevelopResultTypes type, string why)
        {
            q.OpResult = result;
            q.TbDevelopResultType = type;
            q.DebugMessage = why;
            return q;
        }

        private static bool HasClientId(Device d, int clientId)
        {
            return d.Buildings.Exists(b => b.TowerBuildingClientId == clientId) || d.Processes.Exists(p => p.Dev.ClientId == clientId);
        }

        /// <summary>Processes whose time is over become finished buildings; mines produce first.</summary>
        private void Promote(Device d)
        {
            Produce(d);
            foreach (var p in d.Processes.Where(p => Now - p.Start >= p.Duration).ToList())
            {
                var item = Data.Item(p.Dev.TowerBuildingId);
                d.Processes.Remove(p);
                d.Buildings.Add(new TbBuiltContainer
                {
                    TowerBuildingServerId = item.TowerBuildingId, TowerBuildingClientId = p.Dev.ClientId, TbType = item.TowerBuildingType,
                    ResourceType = item.ResourceType, Amount = p.Dev.Amount, Position = p.Dev.Position, Rotation = p.Dev.Rotation
                });
            }
        }

        /// <summary>
        /// Finished mines produce their rate an hour, twice that while boosted, up to their
        /// capacity, as the client counts them.
        /// </summary>
        private void Produce(Device d)
        {
            foreach (var b in d.Buildings.Where(b => b.TbType == TbTypes.GoldMine || b.TbType == TbTypes.ManaMine))
            {
                var item = Data.Item(b.TowerBuildingServerId);
                var boost = d.Boosts.Find(x => x.ClientId == b.TowerBuildingClientId);
                var time = Now - d.ProducedAt;
                if (boost != null) time += Overlap(boost.Start, boost.Start + boost.Duration, d.ProducedAt, Now);
                double part;
                d.Produced.TryGetValue(b.TowerBuildingClientId, out part);
                part += item.ResourceProductionRate * time.TotalHours;
                b.Amount = Math.Min(item.ResourceCapacity, b.Amount + (int)part);
                d.Produced[b.TowerBuildingClientId] = b.Amount < item.ResourceCapacity ? part - (int)part : 0;
            }
            d.ProducedAt = Now;
        }

        private static TimeSpan Overlap(DateTime from1, DateTime to1, DateTime from2, DateTime to2)
        {
            var from = from1 > from2 ? from1 : from2;
            var to = to1 < to2 ? to1 : to2;
            return to > from ? to - from : TimeSpan.Zero;
        }

        /// <summary>The process's container with its elapsed and remaining time as of now.</summary>
        private TBDevContainer Timed(BuildProcess p)
        {
            var elapsed = Now - p.Start;
            if (elapsed > p.Duration) elapsed = p.Duration;
            if (elapsed < TimeSpan.Zero) elapsed = TimeSpan.Zero;
            p.Dev.BuildTimeElapsed = elapsed;
            p.Dev.BuildTimeRemains = p.Duration - elapsed;
            p.Dev.OpResult = OperationResult.Ok;
            return p.Dev;
        }

        /// <summary>The town hall's catalog item in effect: the finished one, or the level below an upgrading one.</summary>
        private TbCatalogItemContainer TownHall(Device d)
        {
            var b = d.Buildings.Find(x => x.TbType == TbTypes.TownHall);
            if (b != null) return Data.Item(b.TowerBuildingServerId);
            var p = d.Processes.Find(x => x.Dev.TbOperation == TbOperations.Upgrade && Data.Item(x.Dev.TowerBuildingId).TowerBuildingType == TbTypes.TownHall);
            return p != null ? Data.PreviousLevel(p.Dev.TowerBuildingId) : null;
        }

        private sealed class Slot : ResourceStorageState
        {
            public Action<int> Set;
        }

        /// <summary>
        /// The stores of one resource, as the client counts them: the town hall (the player's Gold or
        /// Mana) and every gold or mana storage, an upgrading one at its previous level's capacity.
        /// </summary>
        private List<ResourceStorageState> Storages(Device d, ResourceTypes type)
        {
            var slots = new List<ResourceStorageState>();
            var player = d.Player;
            Action<TbCatalogItemContainer, int, int, Action<int>> add = (item, id, amount, set) =>
            {
                if (item == null) return;
                if (item.TowerBuildingType == TbTypes.TownHall)
                {
                    bool gold = type == ResourceTypes.Gold;
                    slots.Add(new Slot { Id = id, ResourceType = type, Capacity = gold ? item.GoldCapacity : item.ManaCapacity,
                        Quantity = gold ? player.Gold : player.Mana, Set = v => { if (gold) player.Gold = v; else player.Mana = v; } });
                }
                else if ((item.TowerBuildingType == TbTypes.GoldStorage || item.TowerBuildingType == TbTypes.ManaStorage) && item.ResourceType == type)
                    slots.Add(new Slot { Id = id, ResourceType = type, Capacity = item.ResourceCapacity, Quantity = amount, Set = set });
            };
            foreach (var b in d.Buildings)
                add(Data.Item(b.TowerBuildingServerId), b.TowerBuildingClientId, b.Amount, v => b.Amount = v);
            foreach (var p in d.Processes.Where(x => x.Dev.TbOperation == TbOperations.Upgrade))
                add(Data.PreviousLevel(p.Dev.TowerBuildingId), p.Dev.ClientId, p.Dev.Amount, v => p.Dev.Amount = v);
            return slots;
        }

        private static void Store(List<ResourceStorageState> slots)
        {
            foreach (Slot s in slots) s.Set(s.Quantity);
        }

        /// <summary>The crystals that time still to wait costs (GemsMath over the time segments).</summary>
        private int TimePrice(TimeSpan remains)
        {
            var levels = Data.TimePriceLevels();
            return remains > TimeSpan.Zero && levels.Length > 0 ? remains.ConvertToGems(levels) : 0;
        }

        /// <summary>The crystals that gold or mana costs (GemsResourcesMath over the resource segments).</summary>
        private long ResourcePrice(long amount)
        {
            var levels = Data.ResourcePriceLevels();
            return amount > 0 && levels.Length > 0 ? amount.ConvertResourcesToGems(levels) : 0;
        }

        /// <summary>
        /// Takes a price: gold and mana from the stores (as far as they go), gems from the crystals.
        /// With replenish the gold or mana the stores lack is paid in crystals, priced as the game
        /// prices it (GemsResourcesMath).
        /// </summary>
        private void Charge(Device d, int resourceTypeId, int amount, bool replenish = false)
        {
            var type = (ResourceTypes)resourceTypeId;
            if (amount <= 0) return;
            if (type == ResourceTypes.Gems) d.Player.Crystals = Math.Max(0, d.Player.Crystals - amount);
            else if (type == ResourceTypes.Gold || type == ResourceTypes.Mana)
            {
                var slots = Storages(d, type);
                if (replenish)
                    d.Player.Crystals = Math.Max(0, d.Player.Crystals - (int)ResourcePrice(amount - slots.Sum(s => s.Quantity)));
                slots.DiscardResources(amount);
                Store(slots);
            }
        }

        /// <summary>Gives resources: gold and mana into the stores (up to their capacity), gems to the crystals.</summary>
        private void Refund(Device d, int resourceTypeId, int amount)
        {
            var type = (ResourceTypes)resourceTypeId;
            if (amount <= 0) return;
            if (type == ResourceTypes.Gems) d.Player.Crystals += amount;
            else if (type == ResourceTypes.Gold || type == ResourceTypes.Mana)
            {
                var slots = Storages(d, type);
                slots.DispenseResources(amount, true);
                Store(slots);
            }
        }

        private void Boost(Request r)
        {
            var d = r.Device;
            Promote(d);
            switch ((BoostOpTypes)r.Sub)
            {
                case BoostOpTypes.TbBoost:
                {
                    var q = Read<TbBoostChangeContainer>(r);
                    var item = Data.Item(q.TbCatalogId);
                    if (item == null || !d.Buildings.Exists(b => b.TowerBuildingClientId == q.TbClientId)) Fail(q, "No building " + q.TbClientId);
                    else
                    {
                        Charge(d, item.BoostPriceResourceTypeId, item.BoostPrice);
                        d.Boosts.RemoveAll(b => b.ClientId == q.TbClientId);
                        d.Boosts.Add(new BoostRecord { CatalogId = q.TbCatalogId, ClientId = q.TbClientId, Start = Now, Duration = item.BoostTime });
                        foreach (var c in d.Champions.Where(c => c.Champion.PreparationTavern == q.TbClientId)) Hasten(d, c);
                        q.OpResult = OperationResult.Ok;
                    }
                    Reply(r, q);
                    return;
                }
                case BoostOpTypes.GetBoostInfo:
                    ExpireBoosts(d);
                    Reply(r, new TbBoostInfoContainer
                    {
                        TbBoostInfoItems = d.Boosts.Select(b => new TbBoostInfoItemContainer
                        {
                            TbCatalogId = b.CatalogId, TbClientId = b.ClientId, ElpasedTime = Now - b.Start, RamainsTime = b.Start + b.Duration - Now, OpResult = OperationResult.Ok
                        }).ToList(),
                        OpResult = OperationResult.Ok
                    });
                    return;
                case BoostOpTypes.TbCheckBoost:
                {
                    var q = Read<TbBoostChangeContainer>(r);
                    q.OpResult = d.Boosts.Exists(b => b.ClientId == q.TbClientId) ? OperationResult.Ok : OperationResult.Warning;
                    Reply(r, q);
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        /// <summary>Boosts whose time is over are dropped, and the device is told if it is online.</summary>
        private void ExpireBoosts(Device d)
        {
            if (d.Boosts.Exists(b => Now >= b.Start + b.Duration)) Produce(d);
            foreach (var b in d.Boosts.Where(b => Now >= b.Start + b.Duration).ToList())
            {
                d.Boosts.Remove(b);
                Push(d, OperationTypes.BoostProcess, (byte)BoostOpTypes.TbBoostFinished, new TbBoostChangeContainer { TbCatalogId = b.CatalogId, TbClientId = b.ClientId, OpResult = OperationResult.Ok });
            }
        }
    }
}
