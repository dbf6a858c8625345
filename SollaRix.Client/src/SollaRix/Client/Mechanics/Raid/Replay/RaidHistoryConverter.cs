/*
 * Turns the recorded frames of a raid into server replay containers and reads them back, copies
 * loot sacks into replay items, and rebuilds the champions of a replayed raid from catalog ids.
 * Each frame's commands are written as the champion change, then the inputs, then the exit, the
 * order in which RaidPolicy.Execute carries them out. Reading back sorts frames by index, because
 * RaidHistoryCollection.Get relies on that order. A rebuilt champion's health comes from the
 * UnitController on its runner prefab, and it is 0 when no prefab or controller is found.
 */
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.Client.Mechanics.Raid.Champions;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Containers.Raid.Replay.Commands;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.Replay
{
    /// <summary>
    /// Maps a raid's history, loot sacks and champions to the replay containers the server keeps,
    /// and back.
    /// </summary>
    public static class RaidHistoryConverter
    {
        public static ReplayCommandFramesListContainer Convert(RaidHistoryCollection history)
        {
            // Each recorded frame gets its own container, even when its command list is empty.
            var items = new List<ReplayCommandsFrameContainer>(history.Count);
            foreach (RaidHistoryCollection.Frame frame in history.Frames)
            {
                var commands = new List<ReplayRaidCommandContainerBase>();
                if (frame.ChampionClass != null)
                {
                    commands.Add(new ReplayRaidChangeChampionCommandContainer
                        {
                            ChampionType = frame.ChampionClass,
                            StartRun = frame.StartRun
                        });
                }
                foreach (InputCommandType command in frame.Commands)
                {
                    // The enum is stored as its int value, and GetHistory casts it back. A value
                    // of 5 written here comes back as Jump.
                    commands.Add(new ReplayRaidInputCommandContainer {CommandType = (int) command});
                }
                if (frame.Exit)
                {
                    commands.Add(new ReplayRaidExitCommandContainer());
                }

                items.Add(new ReplayCommandsFrameContainer
                    {
                        Frame = frame.Index,
                        Commands = commands.ToArray()
                    });
            }

            return new ReplayCommandFramesListContainer {Items = items.ToArray()};
        }

        /// <summary>
        /// A null array gives a container with an empty Items array rather than a null one.
        /// </summary>
        public static ReplayResourcesListContainer Convert(RaidResourceSack[] resourceSacks)
        {
            var items = new List<ReplayResourcesItemContainer>();
            if (resourceSacks != null)
            {
                foreach (RaidResourceSack sack in resourceSacks)
                {
                    items.Add(new ReplayResourcesItemContainer
                        {
                            ResourceType = sack.ResourceType,
                            ResourceAmount = sack.ResourceAmount,
                            Position = sack.Position,
                            Rotation = sack.Rotation,
                            OwnerCatalogId = sack.OwnerCatalogId,
                            OwnerClientId = sack.OwnerClientId,
                            LayoutType = sack.LayoutType
                        });
                }
            }

            return new ReplayResourcesListContainer {Items = items.ToArray()};
        }

        public static RaidHistoryCollection GetHistory(ReplayCommandFramesListContainer container)
        {
            var history = new RaidHistoryCollection();
            // A missing container or a missing item list gives an empty history, so a replay built
            // from it carries out no commands.
            if (container == null || container.Items == null)
                return history;

            // Server items may come in any order, while Get binary-searches the frames by Index.
            // OrderBy is stable, so items that share a frame index stay in their stored order and
            // are all added.
            foreach (ReplayCommandsFrameContainer item in container.Items.OrderBy(i => i.Frame))
            {
                var frame = new RaidHistoryCollection.Frame(item.Frame);
                if (item.Commands != null)
                {
                    foreach (ReplayRaidCommandContainerBase command in item.Commands)
                    {
                        var changeChampion = command as ReplayRaidChangeChampionCommandContainer;
                        if (changeChampion != null)
                        {
                            // When one container holds several change commands, the last one wins.
                            // This matches the marshall, where a later change in a frame replaces
                            // an earlier one.
                            frame.ChampionClass = changeChampion.ChampionType;
                            frame.StartRun = changeChampion.StartRun;
                            continue;
                        }

                        var input = command as ReplayRaidInputCommandContainer;
                        if (input != null)
                        {
                            // The cast does not check the range; any int becomes an
                            // InputCommandType value, named or not.
                            frame.Commands.Add((InputCommandType) input.CommandType);
                            continue;
                        }

                        // Command containers of any other type add nothing to the frame.
                        if (command is ReplayRaidExitCommandContainer)
                        {
                            frame.Exit = true;
                        }
                    }
                }
                history.Add(frame);
            }

            return history;
        }

        /// <summary>
        /// Describes the champions a replayed raid was fought with, in the given order, at the full
        /// health of their prefabs. Catalog ids missing from the reference data are left out.
        /// </summary>
        public static RaidChampionsCollection GetChampionsCollection(int[] championCatalogIds)
        {
            var collection = new RaidChampionsCollection();
            if (championCatalogIds == null)
                return collection;

            foreach (int catalogId in championCatalogIds)
            {
                ChampionsCatalogEntryContainer entry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(catalogId);
                if (entry == null)
                {
                    // The id is skipped, so the collection can be shorter than the id array and
                    // later champions move to lower palette indexes.
                    Debug.LogError(string.Format("Champion {0} not found in champions catalog!", catalogId));
                    continue;
                }

                // Stays 0 unless the asset item, its runner prefab and the prefab's UnitController
                // are all found.
                int health = 0;
                var assetItem = SyncAssetCollections.Characters.GetItem(entry.Class);
                if (assetItem != null && assetItem.RunnerPrefab != null)
                {
                    var unitController = assetItem.RunnerPrefab.GetComponent<UnitController>();
                    if (unitController != null)
                        health = unitController.Settings.MaxHealth;
                }

                collection.Add(new RaidChampionDescription
                    {
                        Class = entry.Class,
                        Type = entry.Type,
                        TavernId = -1,
                        ChampionCatalogId = entry.Id,
                        CurrentChampionHealth = health,
                        EnergyBurnSpeed = entry.EnergyBurnSpeed
                    });
            }

            return collection;
        }
    }
}
