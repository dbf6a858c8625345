/*
 * Each StartScenario call records the tile and, when a builder is free, prices the next level's
 * build cost against the gold or mana held, raising Success at once or showing the crystals
 * confirm box for the shortfall. With no free builder it shows the release-builder box, whose
 * accept finishes the nearest build instantly and runs StartScenario again for the same tile.
 * Every box gets its Accepted and Closed handlers when shown and loses them in its own Close
 * method, so a reused box does not fire a handler twice. Any box dismissed without accepting ends
 * in Finish.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Analytics;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.TowerBuildings.Develop;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIControllers.Scenarios
{
    /// <summary>
    /// Upgrade request from the building info window. It needs a free builder; otherwise it offers
    /// to finish the build nearest to completion for crystals so a builder is released. A shortfall
    /// in gold or elixir is offered for crystals, and too few crystals lead to the shop. Success
    /// reports that the upgrade may start (ReplenishMissingResources tells whether crystals make up
    /// the shortfall); OpenShop that the shop opens instead.
    /// </summary>
    public sealed class UIUpgradeBuildingScenario : MonoBehaviour
    {
        /// <summary>
        /// Shown only when no builder is free; its accept text is the crystal cost of finishing the
        /// build with the least time left.
        /// </summary>
        [SerializeField]
        private UIMessageBoxController _releaseBuilderMessageBox;
        /// <summary>
        /// Its message masks receive the resource name and the missing amount, and its accept
        /// button shows the crystal price of that amount.
        /// </summary>
        [SerializeField]
        private UIMaskedMessageBoxController _confirmCrystalsMessageBox;
        /// <summary>
        /// Shown after the confirm box when the crystals held fall short of the price; accepting it
        /// leads to the shop.
        /// </summary>
        [SerializeField]
        private UIMaskedMessageBoxController _buyMissingCrystalsMessageBox;

        /// <summary>
        /// Subscribers read TileComponent and ReplenishMissingResources from the sender when this
        /// is raised.
        /// </summary>
        public event Action<UIUpgradeBuildingScenario> Success;
        public event Action<UIUpgradeBuildingScenario> OpenShop;

        /// <summary>
        /// Kept so the message box handlers can look up the catalog item again and so StartScenario
        /// can run again for the same tile.
        /// </summary>
        public TileComponent TileComponent { get; private set; }

        public bool ReplenishMissingResources { get; private set; }

        public void StartScenario(TileComponent tileComponent)
        {
            TileComponent = tileComponent;
            // Cleared on every run, so a rerun after a builder is released starts without a
            // replenish left from an earlier request.
            ReplenishMissingResources = false;

            if (BuildersManager.Instance.AnyBuilderFree)
            {
                TbCatalogItemContainer currentCatalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.CatalogId);
                // The price that applies is that of the next level, not the current one.
                TbCatalogItemContainer nextCatalogItem = currentCatalogItem.GetNextLevel();
                ResourceTypes catalogPriceResourceType = nextCatalogItem.BuildPriceResourceType;
                long everythingMissing = 0;
                // Gems is only the starting value; for any type other than gold the message
                // reads "mana".
                ResourceTypes resourceType = ResourceTypes.Gems;
                // A price type other than Gold or Mana leaves the shortfall at 0, so the request
                // succeeds without any box.
                switch (catalogPriceResourceType)
                {
                    case ResourceTypes.Gold:
                        int gold = BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                        // The shortfall never goes negative: a price of 1000 with 600 gold gives
                        // 400, with 1200 gold gives 0.
                        everythingMissing = nextCatalogItem.BuildPrice > gold ? nextCatalogItem.BuildPrice - gold : 0;
                        resourceType = ResourceTypes.Gold;
                        break;
                    case ResourceTypes.Mana:
                        int mana = BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                        everythingMissing = nextCatalogItem.BuildPrice > mana ? nextCatalogItem.BuildPrice - mana : 0;
                        resourceType = ResourceTypes.Mana;
                        break;
                }

                if (everythingMissing <= 0)
                {
                    // Raised with ReplenishMissingResources still false, since the resources held
                    // cover the price.
                    Success.SafeInvoke(this);
                }
                else
                {
                    // Only the shortfall is converted, using the resource price levels from
                    // reference data.
                    long price = GemsResourcesMath.ConvertResourcesToGems(everythingMissing, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
                    UIMaskedMessageBoxController confirmMessageBox = _confirmCrystalsMessageBox;
                    // Removed again in CloseConfirmCrystalsMessageBox, whichever way the box
                    // closes.
                    confirmMessageBox.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
                    confirmMessageBox.Closed += ConfirmCrystalsMessageBoxOnClosed;
                    confirmMessageBox.SetMessageMaskValue("%RESOURCE", resourceType == ResourceTypes.Gold ? "gold" : "mana");
                    confirmMessageBox.SetMessageMaskValue("%QUANTITY", everythingMissing);
                    confirmMessageBox.AcceptButtonController.Text = price.ToString();
                    confirmMessageBox.Show();

                    // The info window is hidden only on this path; with no shortfall it stays as
                    // it is.
                    GameUI.InfoWindow.Hide();
                }
            }
            else
            {
                // The remaining time of this build sets the crystal price for releasing its
                // builder.
                TBDevContainer process = BuildingsManager.Instance.Progress.FindMinBuildTimeRemainsContainer();
                UIMessageBoxController controller = _releaseBuilderMessageBox;

                // Priced with the time price levels, unlike the resource shortfall, which uses the
                // resource levels.
                controller.AcceptText = GemsMath.ConvertToGems(process.BuildTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels).ToUIString();
                controller.Accepted += ReleaseBuilderMessageBoxOnAccepted;
                controller.Closed += ReleaseBuilderMessageBoxOnClosed;
                controller.Show();
            }
        }

        /// <summary>
        /// A scenario ended without an upgrade or the shop drops its subscribers, as a result
        /// would, so the next StartScenario is not reported to them twice.
        /// </summary>
        private void Finish()
        {
            Success = null;
            OpenShop = null;
        }

        /// <summary>
        /// Detaches this scenario's handlers before hiding, so later uses of the shared box don't
        /// call back here.
        /// </summary>
        private void CloseReleaseBuilderMessageBox(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ReleaseBuilderMessageBoxOnAccepted;
            messageBox.Discard -= ReleaseBuilderMessageBoxOnClosed;
            messageBox.Closed -= ReleaseBuilderMessageBoxOnClosed;
            messageBox.Hide();
        }

        /// <summary>
        /// Dismissing the box ends the scenario without an upgrade or the shop.
        /// </summary>
        private void ReleaseBuilderMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            CloseReleaseBuilderMessageBox(messageBox);
            Finish();
        }

        private void ReleaseBuilderMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            // Looked up again at accept time, so the build finished is the one nearest completion
            // now.
            TBDevContainer process = BuildingsManager.Instance.Progress.FindMinBuildTimeRemainsContainer();

            // This crystal amount is used only for the statistics event below.
            var gems = GemsMath.ConvertToGems(process.BuildTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels);

            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            TimeSpan remains = process.BuildTimeRemains;

            // The event records the crystal cost, the seconds that were left rounded to a whole
            // number, and the player and town hall levels.
            StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Crystals_spend,
                                         new Dictionary<string, string>
                                         { { "Item", "Instant_finish_building" },
                                           { "Cost", gems.ToString() },
                                           { "Amount", remains.TotalSeconds.ToString("f0") },
                                           { "Player_Level", player.CurrentLevel.ToString() },
                                           { "TH_Level", BuildingProcessScenario.Instance.TownHallLevel.ToString() }, });

            // The build is identified by both its tower building id and its client id.
            BuildingProcessScenario.Instance.InstantFinishBuilding(process.TowerBuildingId, process.ClientId);

            // The box is closed before the request runs again, which now sees a free builder and
            // goes on to the resource check.
            CloseReleaseBuilderMessageBox(uiMessageBoxController);
            StartScenario(TileComponent);
        }

        /// <summary>
        /// Recomputes the shortfall of the next level at accept time, since resources may have
        /// changed while the box was shown. With enough crystals the upgrade starts with replenish
        /// set, so the server covers the gap.
        /// </summary>
        private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController confirmMessageBox)
        {
            TbCatalogItemContainer nextItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.CatalogId).GetNextLevel();
            ResourceTypes catalogPriceResourceType = nextItem.BuildPriceResourceType;
            long everythingMissing = 0;
            switch (catalogPriceResourceType)
            {
                case ResourceTypes.Gold:
                    int gold = BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                    everythingMissing = nextItem.BuildPrice > gold ? nextItem.BuildPrice - gold : 0;
                    break;
                case ResourceTypes.Mana:
                    int mana = BuildingProcessScenario.Instance.GetResourceAmount(catalogPriceResourceType);
                    everythingMissing = nextItem.BuildPrice > mana ? nextItem.BuildPrice - mana : 0;
                    break;
            }

            // Priced the same way as in StartScenario, so it matches what the box showed unless
            // resources changed in between.
            long price = GemsResourcesMath.ConvertResourcesToGems(everythingMissing, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

            PlayerContainer player = PlayerIdentityScenario.Instance.Player;

            // The confirm box always closes, whichever branch runs.
            CloseConfirmCrystalsMessageBox(confirmMessageBox);

            // Holding exactly the price is enough.
            if (player.Crystals >= price)
            {
                // Set before Success is raised, so its subscribers see that crystals make up the
                // shortfall.
                ReplenishMissingResources = true;
                Success.SafeInvoke(this);
            }
            else
            {
                UIMaskedMessageBoxController buyMissingCrystalsMessageBox = _buyMissingCrystalsMessageBox;
                // Detached in CloseBuyMissingCrystalsMessageBox on both accept and close.
                buyMissingCrystalsMessageBox.Accepted += BuyMissingCrystalsMessageBoxOnAccepted;
                buyMissingCrystalsMessageBox.Closed += BuyMissingCrystalsMessageBoxOnClosed;
                buyMissingCrystalsMessageBox.Show();
            }
        }

        private void CloseBuyMissingCrystalsMessageBox(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= BuyMissingCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            CloseBuyMissingCrystalsMessageBox(messageBox);
            Finish();
        }

        private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            // Success is not raised on this path; OpenShop is raised instead, after the box has
            // been closed.
            CloseBuyMissingCrystalsMessageBox(uiMessageBoxController);
            OpenShop.SafeInvoke(this);
            GameUI.ShopController.OpenTreasureSection(false);
        }

        /// <summary>
        /// Called from both the accept and the close handler, so the confirm box never keeps this
        /// scenario's handlers once hidden.
        /// </summary>
        private void CloseConfirmCrystalsMessageBox(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
            messageBox.Closed -= ConfirmCrystalsMessageBoxOnClosed;
            messageBox.Hide();
        }

        private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            // Declining the crystals offer ends the scenario without an upgrade.
            CloseConfirmCrystalsMessageBox(messageBox);
            Finish();
        }
    }
}
