// Stand-in for the game server: champion requests (types, catalog, the player's champions, preparation and upgrade in taverns and forges, graves).
using System;
using System.Linq;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Chars;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;
using SollaRix.Services.Gems;

namespace SollaRix.GameServer
{
    public sealed partial class GameServer
    {
        private void Champions(Request r)
        {
            var op = (CharOpTypes)r.Sub;
            if (op == CharOpTypes.GetChampionTypes)
            {
                Reply(r, new ChampionTypesListContainer { ChampionTypes = Data.ChampionTypes, OpResult = OperationResult.Ok });
                return;
            }
            if (op == CharOpTypes.GetChampionsCatalog)
            {
                Reply(r, new ChampionsCatalogContainer { Entries = Data.Champions, UltimateEntries = Data.Ultimates, OpResult = OperationResult.Ok });
                return;
            }
            if (!Need(r)) return;
            var d = r.Device;
            switch (op)
            {
                case CharOpTypes.GetChampions:
                    Reply(r, new PlayerChampionsContainer { Champions = d.Champions.Select(TimedChampion).ToArray(), OpResult = OperationResult.Ok });
                    return;
                case CharOpTypes.GetChampionsForBuildings:
                    Reply(r, new PlayerChampionsBuildingsContainer { TbChars = ChampionsForBuildings(d), OpResult = OperationResult.Ok });
                    return;
                case CharOpTypes.PreparationStart:
                case CharOpTypes.UpgradeStart:
                {
                    var q = Read<PlayerChampionContainer>(r);
                    var entry = Data.Champion(q.CatalogId);
                    if (entry == null) Fail(q, "No champion " + q.CatalogId);
                    else
                    {
                        // A tavern or forge works on one champion at a time.
                        d.Champions.RemoveAll(c => c.Champion.PreparationTavern == q.PreparationTavern && !TimedChampion(c).PreparationFinished);
                        var c0 = new PlayerChampionContainer
                        {
                            Id = _world.NextChampionId++, CatalogId = q.CatalogId, PreparationTavern = q.PreparationTavern, TowerBuildingId = q.TowerBuildingId,
                            PlayerTowerBuildingId = q.PreparationTavern, TransactionId = q.TransactionId, PreparationStart = Now,
                            TopUpMissingResources = q.TopUpMissingResources, InstantlyReady = q.InstantlyReady
                        };
                        // As the client charges: a tavern's preparation in mana, a forge's upgrade in gold.
                        bool upgrade = op == CharOpTypes.UpgradeStart;
                        if (upgrade) Charge(d, (int)ResourceTypes.Gold, (int)entry.UpgradePrice, q.TopUpMissingResources);
                        else Charge(d, (int)ResourceTypes.Mana, (int)Math.Round(entry.PreparationPrice), q.TopUpMissingResources);
                        var rec = new ChampionRecord { Champion = c0, Upgrade = upgrade, Duration = q.InstantlyReady ? TimeSpan.Zero : upgrade ? entry.UpgradeTime : entry.PreparationTime };
                        d.Champions.Add(rec);
                        Hasten(d, rec);
                        q.OpResult = OperationResult.Ok;
                    }
                    Reply(r, q);
                    return;
                }
                case CharOpTypes.PreparationFinish:
                {
                    var q = Read<PlayerChampionContainer>(r);
                    // The time left is charged in crystals (GemsMath), as a building's instant finish is.
                    var rec = d.Champions.Find(c => c.Champion.TransactionId == q.TransactionId && c.Champion.PreparationTavern == q.PreparationTavern);
                    var remains = rec != null ? TimedChampion(rec).PreparationTimeRemains : TimeSpan.Zero;
                    int price = TimePrice(remains);
                    if (rec == null) Fail(q, "No preparation " + q.TransactionId);
                    else if (price > d.Player.Crystals) Fail(q, "Not enough crystals: " + price + " needed");
                    else
                    {
                        d.Player.Crystals -= price;
                        rec.Duration = Now - rec.Champion.PreparationStart;
                        q.OpResult = OperationResult.Ok;
                    }
                    Reply(r, q);
                    return;
                }
                case CharOpTypes.PreparationCancel:
                {
                    // A cancelled forge upgrade gives back half its gold, a cancelled preparation half its
                    // mana (rounded), as the client does.
                    var q = Read<PlayerChampionContainer>(r);
                    var rec = d.Champions.Find(c => c.Champion.TransactionId == q.TransactionId);
                    if (rec == null) Fail(q, "No preparation " + q.TransactionId);
                    else
                    {
                        d.Champions.Remove(rec);
                        var entry = Data.Champion(rec.Champion.CatalogId);
                        if (rec.Upgrade && entry != null) Refund(d, (int)ResourceTypes.Gold, (int)(entry.UpgradePrice / 2f));
                        if (!rec.Upgrade && entry != null) Refund(d, (int)ResourceTypes.Mana, (int)Math.Round(entry.PreparationPrice / 2f));
                        q.OpResult = OperationResult.Ok;
                    }
                    Reply(r, q);
                    return;
                }
                case CharOpTypes.ReleaseChampion:
                {
                    var q = Read<PlayerChampionContainer>(r);
                    if (d.Champions.RemoveAll(c => c.Champion.CatalogId == q.CatalogId && c.Champion.PreparationTavern == q.PreparationTavern) == 0) Fail(q, "No champion " + q.CatalogId + " in " + q.PreparationTavern);
                    else q.OpResult = OperationResult.Ok;
                    Reply(r, q);
                    return;
                }
                case CharOpTypes.GetChampionGravesLocations:
                    Reply(r, new ChampionGraveLocationsListContainer { Items = d.Graves.ToList(), OpResult = OperationResult.Ok });
                    return;
                case CharOpTypes.HarvestChampionGraves:
                {
                    // Each grave gives the champion's GraveLoot.
                    var q = Read<ChampionGravesHarvestContainer>(r);
                    foreach (int id in q.CollectGravesIds ?? new int[0])
                    {
                        var grave = d.Graves.Find(g => g.Id == id);
                        if (grave == null) continue;
                        d.Graves.Remove(grave);
                        var entry = Data.Champion(grave.ChampionCatalogId);
                        if (entry == null) continue;
                        Refund(d, (int)ResourceTypes.Gold, entry.GraveLoot.Gold);
                        Refund(d, (int)ResourceTypes.Mana, entry.GraveLoot.Mana);
                        Refund(d, (int)ResourceTypes.Gems, entry.GraveLoot.Gems);
                    }
                    q.OpResult = OperationResult.Ok;
                    Reply(r, q);
                    return;
                }
                default: Unhandled(r); return;
            }
        }

        private PlayerChampionContainer TimedChampion(ChampionRecord rec)
        {
            var c = rec.Champion;
            var elapsed = Now - c.PreparationStart;
            if (elapsed > rec.Duration) elapsed = rec.Duration;
            if (elapsed < TimeSpan.Zero) elapsed = TimeSpan.Zero;
            c.PreparationTimeElapsed = elapsed;
            c.PreparationTimeRemains = rec.Duration - elapsed;
            c.PreparationFinished = c.PreparationTimeRemains <= TimeSpan.Zero;
            c.OpResult = OperationResult.Ok;
            return c;
        }

        /// <summary>
        /// What each finished tavern and forge can offer, as the client counts it: the champions
        /// the data file puts in its catalog item, a tavern's at the highest level a forge has
        /// finished, a forge's without those it upgrades or has upgraded. A tavern or forge at work
        /// offers nothing.
        /// </summary>
        private PlayerChampionBuildingContainer[] ChampionsForBuildings(Device d)
        {
            var forged = d.Champions.Where(c => c.Upgrade).ToList();
            Func<int, int> trained = id => forged.Where(c => TimedChampion(c).PreparationFinished).Select(c => Data.Champion(c.Champion.CatalogId))
                .Where(e => e.Type == Data.Champion(id).Type).OrderByDescending(e => e.Level).Select(e => e.Id).DefaultIfEmpty(id).First();
            return d.Buildings
                .Where(b => b.TbType == TbTypes.Tavern || b.TbType == TbTypes.Forge)
                .Where(b => !d.Champions.Exists(c => c.Champion.PreparationTavern == b.TowerBuildingClientId && !TimedChampion(c).PreparationFinished))
                .SelectMany(b => Data.CharsInBuildings.Where(ch => ch.TowerBuilingId == b.TowerBuildingServerId)
                    .Where(ch => b.TbType == TbTypes.Tavern || !forged.Exists(c => c.Champion.CatalogId == ch.CharId))
                    .Select(ch => new PlayerChampionBuildingContainer
                    {
                        CharId = b.TbType == TbTypes.Tavern ? trained(ch.CharId) : ch.CharId,
                        PlayerTbClientId = b.TowerBuildingClientId, PlayerTbId = b.TowerBuildingServerId, TbCatalogId = b.TowerBuildingServerId, OpResult = OperationResult.Ok
                    }))
                .ToArray();
        }

        /// <summary>A boosted tavern trains twice as fast while its boost lasts, as the client counts it.</summary>
        private void Hasten(Device d, ChampionRecord rec)
        {
            var boost = d.Boosts.Find(b => b.ClientId == rec.Champion.PreparationTavern);
            if (boost == null || rec.Upgrade) return;
            var left = boost.Start + boost.Duration - Now;
            rec.Duration -= TimeSpan.FromTicks(Math.Max(0, Math.Min(left.Ticks, TimedChampion(rec).PreparationTimeRemains.Ticks / 2)));
        }
    }
}
