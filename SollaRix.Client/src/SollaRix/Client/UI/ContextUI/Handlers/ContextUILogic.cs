/*
 * Base for context UI handlers. Callers set Controller and TileComponent, and CanHandle decides
 * whether a handler takes the tile. Handle shows and wires its controls, and Cancel unwinds them.
 * The instance helpers act on TileComponent by calling static versions that log an error and
 * return when the tile is null. Rotate runs through EditController, Upgrade decides whether
 * InfoWindow shows the upgrade as available, Boost starts a boost and charges crystals, and
 * CancelUpgrade sends the cancel request.
 */
using Assets.Scripts.UIControllers;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Mechanics.Bins.Tiles;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;

namespace SollaRix.Client.UI.ContextUI.Handlers
{
    public abstract class ContextUILogic
    {
        public ContextUIController Controller { get; set; }
        public SollaRix.Client.CityBuilder.TileComponent TileComponent { get; set; }

        public abstract bool CanHandle(TileComponent tileComponent);

        public abstract void Handle();

        public abstract void Cancel();

        protected virtual void Rotate()
        {
            Rotate(TileComponent);
        }

        protected virtual void Upgrade()
        {
            // Despite its name, this holds the catalog item for the tile's type; its Title and
            // Level drive the checks below.
            var tileComponent = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            var next = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type).GetNextLevel();
            // With no next level, the upgrade view opens as not available.
            if (next == null)
            {
                GameUI.InfoWindow.ShowUpgrade(TileComponent, false);
            }
            else
            {
                TileType tileType = TileComponent.TileType;
                bool upgradable = false;
                // Upgradable means the bin allows a higher maximum level for this title than the
                // current level: a maximum of 5 at level 3 gives true, and a maximum of 3 at level
                // 3 gives false.
                switch (tileType)
                {
                    case TileType.Building:
                        QuantityBin buildingsBin = ObjectsSequenceManager.Instance.BuildingsBin;
                        upgradable = buildingsBin.MaxUpgradeLevel(tileComponent.Title) > tileComponent.Level;
                        break;
                    case TileType.Trap:
                        QuantityBin trapsBin = ObjectsSequenceManager.Instance.TrapsBin;
                        upgradable = trapsBin.MaxUpgradeLevel(tileComponent.Title) > tileComponent.Level;
                        break;
                    case TileType.Tile:
                        TilesBin tilesBin = ObjectsSequenceManager.Instance.TilesBin;
                        // Tiles are looked up in their bin by the title suffix that TileNameParser
                        // extracts, not by the full title.
                        string title = CityBuilder.TilesRandomizer.TileNameParser.GetObjectNameSuffix(tileComponent.Title);
                        upgradable = tilesBin.MaxUpgradeLevel(title) > tileComponent.Level;
                        break;
                    // Other tile types are logged and left not upgradable.
                    default:
                        UnityEngine.Debug.LogError(string.Format("Unhandled TileType.{0}", tileType));
                        break;
                }

                if (upgradable)
                {
                    GameUI.InfoWindow.ShowUpgrade(TileComponent, true);
                }
                else
                {
                    GameUI.InfoWindow.ShowUpgrade(TileComponent, false);
                }
            }
        }

        protected virtual void Boost()
        {
            Boost(TileComponent);
        }

        protected virtual void CancelUpgrade()
        {
            CancelUpgrade(TileComponent);
        }

        protected static void Rotate(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }
            // The rotation before turning is kept so EditController.Rotate receives both the
            // previous and the new state.
            byte previous = tileComponent.Rotation;
            tileComponent.Rotate();
            CityBuilder.Controllers.EditController editController = CityBuilder.Controllers.EditController.Instance;
            // Rotation goes through edit mode, so edit mode is activated with the player map
            // container if it is not already on.
            if (!editController.Active)
            {
                editController.Activate(GameMap.MapLoaders.PlayerCastle.PlayerMapLoader.Instance.MapContainer);
            }
            editController.Rotate(tileComponent, previous);
            // For a trap, a valid change with no newly placed objects leaves edit mode at once.
            // Unity's SendMessage then triggers the rotation effect on the tile's components.
            if (tileComponent.TileType == TileType.Trap && editController.ChangesValid && !editController.AnyNewObjects())
            {
                editController.Deactivate(false);
                tileComponent.SendMessage("RaiseTileTrapRotationEffect");
            }
        }

        protected static void Upgrade(TileComponent tileComponent, bool replenish = false)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }

            // replenish defaults to false and is passed through to StartUpgrade unchanged.
            Network.Scenarios.BuildingProcessScenario.Instance.StartUpgrade(tileComponent.CatalogId, tileComponent.Id, replenish);
        }

        protected static void Boost(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }

            var catalogItemId = tileComponent.CatalogId;
            // The catalog item is found by CatalogId, and a missing item stops the boost before
            // any request or charge.
            var item = Network.Scenarios.ReferenceDataScenario.Instance.GetCatalogItem(catalogItemId);
            if (item == null)
            {
                UnityEngine.Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return;
            }

            // The boost request is sent first, then BoostPrice, cast to int, is deducted locally
            // and the bill updated. Analytics records the cost with no decimals and an amount of
            // 1.
            Network.Scenarios.BoostProcessScenario.Instance.StartBoost(catalogItemId, tileComponent.Id);
            Network.Scenarios.PlayerIdentityScenario.Instance.Player.Crystals -= (int)item.BoostPrice;
            Network.Scenarios.PlayerIdentityScenario.Instance.UpdatePlayerBill();
            Analytics.StatisticsArgValue.SendEvent(Analytics.Statistics.Instance, Analytics.StatisticsEvents.Crystals_spend,
                                         new System.Collections.Generic.Dictionary<string, string>
                                         { { "Item", item.Title }, 
                                           { "Cost", item.BoostPrice.ToString("F0") },
                                           { "Amount", "1" },
                                           { "Player_Level", Network.Scenarios.PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString() },
                                           { "TH_Level", SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.TownHallLevel.ToString() }, });
        }

        protected static void CancelUpgrade(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }

            // The cancel request is identified by both the catalog id and the tile id.
            Network.Scenarios.BuildingProcessScenario.Instance.CancelUpgrade(tileComponent.CatalogId, tileComponent.Id);
        }
    }
}
