/*
 * Counts down repair timers for damaged structures in the player's city and shows each tile as
 * ruined or rebuilt accordingly. OnDataUpdated, attached in Start to BuildingsManager updates,
 * opens a timer in _progress for each damaged, destructible structure whose catalog entry has a
 * positive repair time. The per-frame Update subtracts real elapsed time, clears the damaged flag
 * when a timer finishes, and raises the Update event once per frame if any flag was cleared.
 * GetProgress lets other code read a timer by client id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.TileView;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Riggers;
using SollaRix.Client.Mechanics.Buildings.RuinedStructures;
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Buildings.RuinedBuildings
{
    public sealed class RuinedBuildingsRestoreController : IGameLogicActivity
    {
        private static RuinedBuildingsRestoreController _instance;

        /// <summary>
        /// Repair timers keyed by structure client id; Remains counts down from Required, which is
        /// the catalog repair time.
        /// </summary>
        private readonly Dictionary<int, StructureRestoreProgress> _progress = new Dictionary<int, StructureRestoreProgress>();

        public event Action Update;

        void IGameLogicActivity.Start()
        {
            BuildingsManager.Instance.DataUpdated += OnDataUpdated;
        }

        void IGameLogicActivity.Update()
        {
            // With nothing tracked the frame does no work.
            if (_progress.Count <= 0)
            {
                return;
            }

            // Unscaled time keeps repairs running at real speed even when the game's time scale is
            // slowed or zero; at 50 frames per second a 10-minute repair loses 20 ms per frame.
            var delta = TimeSpan.FromSeconds(Time.unscaledDeltaTime);

            var mapLoader = CityBuilderController.Instance.IsPlayerMap ? PlayerMapLoader.Instance.MapContainer : null;
            bool broken = false;

            foreach (var _ in _progress.Values)
            {
                var progress = _;

                progress.Remains -= delta;
                if (progress.IsFinished)
                {
                    // The damaged record is looked up by client id; if it is gone or already
                    // repaired, the timer finishes without raising the event.
                    var structure = BuildingsManager.Instance.Damaged.Find(d => d.ClientId == progress.ClientId);
                    if (structure != null && structure.IsDamaged)
                    {
                        structure.IsDamaged = false;
                        broken = true;
                    }
                }
                // Tiles are only redrawn on the player map; elsewhere timers still run and flags
                // still clear, but finished timers are kept until a frame runs with the player map
                // shown.
                if (mapLoader != null)
                {
                    var tile = mapLoader.TileComponent(progress.ClientId);
                    if (tile != null && tile.View != null)
                    {
                        ITileViewComponent view = tile.View;
                        if (progress.IsFinished)
                        {
                            view.DisplayBuild();
                        }
                        else
                        {
                            view.DisplayRuined();
                        }
                    }
                }
            }

            // A finished repair is shown as built once and no longer tracked, so the tile can show
            // a later upgrade or ruin, and another tile with its id is left alone.
            if (mapLoader != null)
            {
                foreach (var id in _progress.Where(p => p.Value.IsFinished).Select(p => p.Key).ToList())
                    _progress.Remove(id);
            }

            // Raised once per frame, however many repairs finished in it.
            if (broken)
            {
                Update.SafeInvoke();
            }
        }

        void IGameLogicActivity.Stop()
        {
            // Only subscribers of the Update event are dropped; tracked timers and the singleton
            // are kept.
            Update = null;

            Debug.LogWarning(@"STOP");
        }

        /// <summary>
        /// Экземпляр.
        /// </summary>
        public static RuinedBuildingsRestoreController Instance
        {
            get { return _instance ?? (_instance = new RuinedBuildingsRestoreController()); }
        }

        public StructureRestoreProgress GetProgress(int clientId)
        {
            StructureRestoreProgress _;
            _progress.TryGetValue(clientId, out _);
            // Yields the default value of StructureRestoreProgress when the id has no timer,
            // including after a finished repair was removed on the player map.
            return _;
        }

        private void OnDataUpdated()
        {
            // Timers are only opened while the player map is shown.
            if (!CityBuilderController.Instance.IsPlayerMap)
            {
                return;
            }

            var repaired = BuildingsManager.Instance.Damaged;
            var catalog = ReferenceDataScenario.Instance;

            foreach (var d in repaired)
            {
                // A structure with an unfinished repair is skipped so its running countdown is not restarted.
                StructureRestoreProgress tracked;
                if (_progress.TryGetValue(d.ClientId, out tracked) && !tracked.IsFinished)
                {
                    continue;
                }
                // Structures whose catalog id is unknown get no timer.
                var tbCatalogItem = catalog.GetCatalogItem(d.CatalogId);
                if (tbCatalogItem == null)
                {
                    continue;
                }
                // A timer starts only for a destructible type with a positive repair time on a
                // structure still flagged damaged; a finished timer for the same id is replaced,
                // so a structure damaged again restarts from the full repair time.
                if (tbCatalogItem.IsDestructable && tbCatalogItem.RepairTime > TimeSpan.Zero && d.IsDamaged)
                {
                    _progress[d.ClientId] = new StructureRestoreProgress
                    {
                        ClientId = d.ClientId,
                        CatalogId = d.CatalogId,
                        Remains = tbCatalogItem.RepairTime,
                        Required = tbCatalogItem.RepairTime
                    };
                }
            }
        }
    }
}
