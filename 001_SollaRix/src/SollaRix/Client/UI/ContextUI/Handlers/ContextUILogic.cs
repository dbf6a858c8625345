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
    /// <summary>
    /// Base for context-menu handlers. A handler is chosen through CanHandle, shown by Handle and
    /// torn down by Cancel; shared actions are in the static helpers below.
    /// </summary>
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

        /// <summary>
        /// Shows the info window in upgrade mode. The upgrade button is enabled only when a next
        /// level exists and the bin cap for this title is above the current level.
        /// </summary>
        protected virtual void Upgrade()
        {
            var tileComponent = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            var next = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type).GetNextLevel();
            // No next level in the catalog means the item is already at its top level, so the
            // window opens with upgrading disabled.
            if (next == null)
            {
                GameUI.InfoWindow.ShowUpgrade(TileComponent, false);
            }
            else
            {
                TileType tileType = TileComponent.TileType;
                bool upgradable = false;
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
                        // Tiles are capped by the suffix of their title, not the full title as
                        // buildings and traps are.
                        string title = TilesRandomizer.TileNameParser.GetObjectNameSuffix(tileComponent.Title);
                        upgradable = tilesBin.MaxUpgradeLevel(title) > tileComponent.Level;
                        break;
                    default:
                        UnityEngine.Debug.LogError(string.Format("Unhandled TileType.{0}", tileType));
                        break;
                }

                if (upgradable)
                {
                    // The click handler is subscribed here only when the upgrade is allowed.
                    GameUI.InfoWindow.UpgradeButtonClick += InfoWindowUpgradeButtonClick;
                    GameUI.InfoWindow.ShowUpgrade(TileComponent, true);
                }
                else
                {
                    GameUI.InfoWindow.ShowUpgrade(TileComponent, false);
                }
            }
        }

        /// <summary>
        /// Upgrade request. Needs a free builder; otherwise offers to finish the build nearest to
        /// completion for crystals so a builder is released.
        /// </summary>
        private void InfoWindowUpgradeButtonClick(UIButtonController obj)
        {
            if (BuildersManager.Instance.AnyBuilderFree)
            {
                TbCatalogItemContainer currentCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.CatalogId);
                TbCatalogItemContainer nextCatalogItem = currentCatalogItem.GetNextLevel();
                ResourceTypes catalogPriceResourceType = nextCatalogItem.BuildPriceResourceType;
                // Missing amount is the price minus what is owned, clamped at zero: price 1500
                // gold with 1200 owned gives 300 missing. Other price types stay at 0 and upgrade
                // directly.
                long everythingMissing = 0;
                // Gems is only the starting value; for any type other than gold the message
                // reads "mana".
                ResourceTypes resourceType = ResourceTypes.Gems;
                switch (catalogPriceResourceType)
                {
                    case ResourceTypes.Gold:
                        int gold = Network.Scenarios.BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                        everythingMissing = nextCatalogItem.BuildPrice > gold ? nextCatalogItem.BuildPrice - gold : 0;
                        resourceType = ResourceTypes.Gold;
                        break;
                    case ResourceTypes.Mana:
                        int mana = Network.Scenarios.BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                        everythingMissing = nextCatalogItem.BuildPrice > mana ? nextCatalogItem.BuildPrice - mana : 0;
                        resourceType = ResourceTypes.Mana;
                        break;
                }

                if (everythingMissing <= 0)
                {
                    // All resources on hand: the upgrade starts without spending crystals.
                    Upgrade(TileComponent);
                }
                else
                {
                    // The shortfall is converted to crystals and offered, and the accept button
                    // shows that crystal price.
                    long price = GemsResourcesMath.ConvertResourcesToGems(everythingMissing, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
                      UIMaskedMessageBoxController confirmMessageBox = Controller.ConfirmCrystalsMessageBox;
                    confirmMessageBox.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
                    confirmMessageBox.Closed += ConfirmCrystalsMessageBoxOnClosed;
                    confirmMessageBox.SetMessageMaskValue("%RESOURCE", resourceType == ResourceTypes.Gold ? "gold" : "mana");
                    confirmMessageBox.SetMessageMaskValue("%QUANTITY", everythingMissing);
                    confirmMessageBox.AcceptButtonController.Text = price.ToString();
                    confirmMessageBox.Show();
                }

                GameUI.InfoWindow.Hide();
            }
            else
            {
                // The build with the least remaining time is chosen because finishing it costs the
                // fewest crystals.
                SollaRix.Services.Containers.TowerBuildings.Develop.TBDevContainer process = BuildingsManager.Instance.Progress.FindMinBuildTimeRemainsContainer();
                UIMessageBoxController controller = Controller.ReleaseBuilderMessageBox;

                controller.AcceptText = GemsMath.ConvertToGems(process.BuildTimeRemains, SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GemsTimePriceLevels).ToUIString();
                controller.Accepted += ReleaseBuilderMessageBoxOnAccepted;
                controller.Closed += ReleaseBuilderMessageBoxOnClosed;
                controller.Show();
            }
        }

        /// <summary>
        /// Also removed from Discard, so it is detached whichever way the box is dismissed.
        /// </summary>
        private void ReleaseBuilderMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ReleaseBuilderMessageBoxOnAccepted;
            messageBox.Discard -= ReleaseBuilderMessageBoxOnClosed;
            messageBox.Closed -= ReleaseBuilderMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void ReleaseBuilderMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            SollaRix.Services.Containers.TowerBuildings.Develop.TBDevContainer process = BuildingsManager.Instance.Progress.FindMinBuildTimeRemainsContainer();

            var gems = GemsMath.ConvertToGems(process.BuildTimeRemains, SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GemsTimePriceLevels);

            SollaRix.Services.Containers.Credentials.PlayerContainer player = Network.Scenarios.PlayerIdentityScenario.Instance.Player;
            System.TimeSpan remains = process.BuildTimeRemains;

            Analytics.StatisticsArgValue.SendEvent(Analytics.Statistics.Instance, Analytics.StatisticsEvents.Crystals_spend,
                                         new System.Collections.Generic.Dictionary<string, string>
                                         { { "Item", "Instant_finish_building" }, 
                                           { "Cost", gems.ToString() },
                                           { "Amount", remains.TotalSeconds.ToString("f0") },
                                           { "Player_Level", player.CurrentLevel.ToString() },
                                           { "TH_Level", SollaRix.Client.Network.Scenarios.BuildingProcessScenario.Instance.TownHallLevel.ToString() }, });

            Network.Scenarios.BuildingProcessScenario.Instance.InstantFinishBuilding(process.TowerBuildingId, process.ClientId);

            // After the builder is released the upgrade request runs again, which now sees a free
            // builder and goes on to the resource check.
            InfoWindowUpgradeButtonClick(null);
            ReleaseBuilderMessageBoxOnClosed(uiMessageBoxController);
        }

        protected virtual void Boost()
        {
            Boost(TileComponent);
        }

        protected virtual void CancelUpgrade()
        {
            CancelUpgrade(TileComponent);
        }

        /// <summary>
        /// Recomputes the shortfall at accept time, since resources may have changed while the box
        /// was shown. With enough crystals the upgrade starts with replenish set, so the server
        /// covers the gap.
        /// </summary>
        private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController confirmMessageBox)
        {
            TbCatalogItemContainer nextItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            ResourceTypes catalogPriceResourceType = nextItem.BuildPriceResourceType;
            long everythingMissing = 0;
            switch (catalogPriceResourceType)
            {
                case ResourceTypes.Gold:
                    int gold = Network.Scenarios.BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                    everythingMissing = nextItem.BuildPrice > gold ? nextItem.BuildPrice - gold : 0;
                    break;
                case ResourceTypes.Mana:
                    int mana = Network.Scenarios.BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                    everythingMissing = nextItem.BuildPrice > mana ? nextItem.BuildPrice - mana : 0;
                    break;
            }

            long price = GemsResourcesMath.ConvertResourcesToGems(everythingMissing, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

            PlayerContainer player = Network.Scenarios.PlayerIdentityScenario.Instance.Player;

            if (player.Crystals >= price)
            {
                Upgrade(TileComponent, true);
            }
            else
            {
                // Too few crystals for the shortfall leads to the shop offer instead.
                UIMaskedMessageBoxController buyMissingCrystalsMessageBox = Controller.BuyMissingCrystalsMessageBox;
                buyMissingCrystalsMessageBox.Accepted += BuyMissingCrystalsMessageBoxOnAccepted;
                buyMissingCrystalsMessageBox.Closed += BuyMissingCrystalsMessageBoxOnClosed;
                buyMissingCrystalsMessageBox.Show();
            }

            // The confirm box always closes, whichever branch ran.
            ConfirmCrystalsMessageBoxOnClosed(confirmMessageBox);
        }

        private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= BuyMissingCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Controller.Shop.OpenTreasureSection(false);
            BuyMissingCrystalsMessageBoxOnClosed(uiMessageBoxController);
        }

        private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= ConfirmCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        /// <summary>
        /// Rotates the tile and records it with the edit controller, turning edit mode on first if
        /// needed, since Rotate uses its session.
        /// </summary>
        protected static void Rotate(TileComponent tileComponent)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }
            // The previous rotation is kept so the edit controller can revert or diff the change.
            byte previous = tileComponent.Rotation;
            tileComponent.Rotate();
            CityBuilder.Controllers.EditController editController = CityBuilder.Controllers.EditController.Instance;
            if (!editController.Active)
            {
                editController.Activate(GameMap.MapLoaders.PlayerCastle.PlayerMapLoader.Instance.MapContainer);
            }
            editController.Rotate(tileComponent, previous);
            // A lone valid trap rotation is committed at once and edit mode closes; any other
            // change stays in the open edit session.
            if (tileComponent.TileType == TileType.Trap && editController.ChangesValid && !editController.AnyNewObjects())
            {
                editController.Deactivate(false);
                tileComponent.SendMessage("RaiseTileTrapRotationEffect");
            }
        }

        /// <summary>
        /// replenish asks the server to make up missing resources with crystals.
        /// </summary>
        protected static void Upgrade(TileComponent tileComponent, bool replenish = false)
        {
            if (tileComponent == null)
            {
                UnityEngine.Debug.LogError("tileComponent is null");
                return;
            }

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
            var item = Network.Scenarios.ReferenceDataScenario.Instance.GetCatalogItem(catalogItemId);
            if (item == null)
            {
                UnityEngine.Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return;
            }

            // Analytics is sent after the boost request, with Amount always "1" and the catalog
            // boost price as cost.
            Network.Scenarios.BoostProcessScenario.Instance.StartBoost(catalogItemId, tileComponent.Id);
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

            Network.Scenarios.BuildingProcessScenario.Instance.CancelUpgrade(tileComponent.CatalogId, tileComponent.Id);
        }
    }
}
