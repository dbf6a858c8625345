/*
 * Runs the context menu for a tavern that is training a champion, meaning it is preparing one with
 * time still left. Handle shows a boosted or a normal training controller and in both cases starts
 * a relay activity. On each update that activity reprices instant training from the remaining
 * preparation time, and in the boosted case it also refreshes the boost countdown. Clicks lead to
 * confirmation boxes for boosting, cancelling training or finishing it at once with crystals. Each
 * box attaches its handlers on show and detaches them on accept or close, because the same
 * Controller.Tavern boxes are shared with the non-training tavern menu. Cancel hides both
 * controllers, detaches them and stops the activity.
 */
using System;
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Boost;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
    public sealed class TavernTrainUILogic : ContextUILogic
    {
        /// <summary>
        /// The relay activity that keeps the prices and countdown on the open training menu
        /// current. Handle replaces it and Cancel stops it and sets it to null.
        /// </summary>
        private IGameLogicActivity _activity;
        /// <summary>
        /// A tile is accepted only if its catalog entry, found by CatalogId, is a tavern, it has a
        /// tavern avatar, and that avatar is preparing a character with more than zero time left.
        /// For example, a preparation whose remaining time has reached zero is declined here.
        /// </summary>
        public override bool CanHandle(TileComponent tileComponent)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.CatalogId);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + tileComponent.Type, tileComponent);
                return false;
            }

            if (catalogItem.TowerBuildingType != SollaRix.Services.Enums.TowerBuildings.TbTypes.Tavern)
            {
                return false;
            }

            var avatar = TavernsManager.Instance.GetAvatar(tileComponent.Id);
            if (avatar == null)
            {
                return false;
            }
            var isTraining = avatar.IsPreparingCharacter && avatar.PreparationTimeRemains > TimeSpan.Zero;
            return isTraining;
        }

        public override void Handle()
        {
            // A missing catalog entry logs an error and returns before either controller is
            // activated or any activity starts.
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogItem == null)
            {
                Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }


            var boost = SollaRix.Client.Mechanics.Buildings.Boost.BoostManager.Instance.GetAvatar(TileComponent.Id);
            // The boosted training menu attaches no BoostClick handler, because the tile is
            // already boosted.
            if (boost != null)
            {
                // Show boost
                var boostInfo = SollaRix.Client.Network.Scenarios.BoostProcessScenario.Instance.GetBoostInfo((int)TileComponent.Id);

                var contextUI = Controller.Tavern.TrainBoostContextUI;
                contextUI.gameObject.SetActive(true);
                contextUI.InfoClick += OnInfoClick;
                contextUI.InstantTrainClick += OnInstantTrainClick;
                contextUI.CancelTrainClick += OnCancelTrainClick;
                contextUI.BoostRemains = boostInfo.RamainsTime.ToUIString();


                // Start update activity
                _activity.StopExecution();
                _activity = new RelayActivity<TavernTrainUIController>(contextUI)
                {
                    Update = UpdateTimesBoosted
                };
                _activity.StartExecution();
            }
            else
            {
                // Show regilar logic
                var contextUI = Controller.Tavern.TrainNormalContextUI;
                contextUI.gameObject.SetActive(true);
                contextUI.InfoClick += OnInfoClick;
                contextUI.InstantTrainClick += OnInstantTrainClick;
                contextUI.CancelTrainClick += OnCancelTrainClick;
                contextUI.BoostClick += OnBoostClick;
                contextUI.BoostPrice = catalogItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                contextUI.BoostTime = catalogItem.BoostTime.ToUIString();

                _activity.StopExecution();
                _activity = new RelayActivity<TavernTrainUIController>(contextUI)
                {
                    Update = UpdateTimesNotBoosted
                };
                _activity.StartExecution();
            }
        }

        /// <summary>
        /// Converts the remaining preparation time to gems with the reference price levels. Zero or
        /// negative time gives 0 without calling GemsMath.
        /// </summary>
        private void UpdateTimesNotBoosted(TavernTrainUIController ui)
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            var gems =  tavern.PreparationTimeRemains > TimeSpan.Zero ? GemsMath.ConvertToGems(tavern.PreparationTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels) : 0;
            var gemsStr =  gems.ToString(CultureInfo.InvariantCulture);

            ui.InstantPrice = gemsStr;
            // This also refreshes the open instant-train dialog's accept button text, keeping its
            // price in step with the menu.
            Controller.Tavern.InstantTrainMessageBox.AcceptButtonController.Text = gemsStr;
        }

        /// <summary>
        /// Does what UpdateTimesNotBoosted does, and also refreshes the boost countdown. The
        /// countdown becomes empty once BoostManager no longer holds a record for the tile.
        /// </summary>
        private void UpdateTimesBoosted(TavernTrainUIController ui)
        {
            var boost = SollaRix.Client.Mechanics.Buildings.Boost.BoostManager.Instance.GetAvatar(TileComponent.Id);
            ui.BoostRemains = boost != null ? boost.TimeRemains.ToUIString() : string.Empty;

            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            var gems = tavern.PreparationTimeRemains > TimeSpan.Zero ? GemsMath.ConvertToGems(tavern.PreparationTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels) : 0;
            var gemsStr = gems.ToString(CultureInfo.InvariantCulture);

            ui.InstantPrice = gemsStr;
            Controller.Tavern.InstantTrainMessageBox.AcceptButtonController.Text = gemsStr;
        }

        /// <summary>
        /// Follows the same rule as the non-training menu: crystals minus the boost price must be
        /// zero or more for the confirmation to open. For example, 80 crystals against a price of
        /// 80 gives 0, which still qualifies.
        /// </summary>
        private void OnBoostClick()
        {
            SollaRix.Services.Containers.TowerBuildings.Catalog.TbCatalogItemContainer catalogIdItem = SollaRix.Client.Network.Scenarios.ReferenceDataScenario.Instance.GetCatalogItem(TileComponent.Type);
            if (catalogIdItem == null)
            {
                Debug.LogError("CatalogItem not found for " + TileComponent.Type, TileComponent);
                return;
            }

            SollaRix.Services.Containers.Credentials.PlayerContainer player = SollaRix.Client.Network.Scenarios.PlayerIdentityScenario.Instance.Player;
            var remains = player.Crystals - catalogIdItem.BoostPrice;
            if (remains >= 0)
            {
                // Action
                Assets.Scripts.UIControllers.UIMaskedMessageBoxController messageBoxController = Controller.Tavern.BoostMessageBox;
                messageBoxController.Accepted += BoostMessgeBoxOnAccepted;
                messageBoxController.Closed += BoostMessgeBoxOnClosed;
                messageBoxController.SetMessageMaskValue("%TIME", catalogIdItem.BoostTime.ToUIString());
                messageBoxController.AcceptButtonController.Text = catalogIdItem.BoostPrice.ToString(CultureInfo.InvariantCulture);
                messageBoxController.Show();
            }
            else
            {
                Assets.Scripts.UIControllers.UIMaskedMessageBoxController messageBoxController = Controller.Tavern.CrystalsMessageBox;
                messageBoxController.Accepted += CrystalsMessageBoxOnAccepted;
                messageBoxController.Closed += CrystalsMessageBoxOnClosed;
                // A negative remains value is negated for display; for example, -25 shows as 25.
                messageBoxController.SetTitleMaskValue("%QUANTITY", (-remains).ToString(CultureInfo.InvariantCulture));
                messageBoxController.Show();
            }
        }

        /// <summary>
        /// Hides the box and removes both handlers, so a later boost click attaches them only once.
        /// </summary>
        private void BoostMessgeBoxOnClosed(Assets.Scripts.UIControllers.UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Hide();
            uiMessageBoxController.Accepted -= BoostMessgeBoxOnAccepted;
            uiMessageBoxController.Closed -= BoostMessgeBoxOnClosed;
        }

        /// <summary>
        /// Runs the inherited Boost, then closes and detaches through the close handler.
        /// </summary>
        private void BoostMessgeBoxOnAccepted(Assets.Scripts.UIControllers.UIMessageBoxController uiMessageBoxController)
        {
            Boost();

            BoostMessgeBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Detaches both handlers, then hides the box.
        /// </summary>
        private void CrystalsMessageBoxOnClosed(Assets.Scripts.UIControllers.UIMessageBoxController uiMessageBoxController)
        {
            uiMessageBoxController.Accepted -= CrystalsMessageBoxOnAccepted;
            uiMessageBoxController.Closed -= CrystalsMessageBoxOnClosed;
            uiMessageBoxController.Hide();
        }

        /// <summary>
        /// Opens the shop's treasure section, then closes and detaches the box. The same handler
        /// also serves the shortfall box raised from instant training.
        /// </summary>
        private void CrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            Controller.Shop.OpenTreasureSection(false);

            CrystalsMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// The discard confirmation opens only while a tavern avatar exists for the tile; otherwise
        /// the click does nothing.
        /// </summary>
        private void OnCancelTrainClick()
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            if (tavern != null)
            {
                UIMessageBoxController messageBox = Controller.Tavern.DiscardCharacterPreparationMessageBox;
                messageBox.Accepted += DiscardCharacterPreparationMessageBoxOnAccepted;
                messageBox.Closed += DiscardCharacterPreparationMessageBoxOnClosed;
                messageBox.Show();
            }
        }

        /// <summary>
        /// The avatar is fetched again because its state may have changed while the box was open.
        /// If the avatar is gone, the box is still closed at the end.
        /// </summary>
        private void DiscardCharacterPreparationMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            if (tavern != null)
            {
                SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer entry = tavern.GetChampionsCatalogEntryContainer();
                if (entry != null)
                {
                    // Refunds half the champion's preparation price in mana, rounded to the
                    // nearest whole unit. For example, a price of 75 gives 37.5, which rounds to
                    // 38.
                    BuildingProcessScenario.Instance.DispenceResources(SollaRix.Services.Enums.ResourceTypes.Mana, Mathf.RoundToInt(entry.PreparationPrice / 2f));
                }

                // A finished preparation releases the champion; an unfinished one is stopped.
                // Either way this runs after any refund.
                if (tavern.PreparationFinished)
                {
                    tavern.ReleaseChampion();
                }
                else
                {
                    tavern.StopChampionPreparation();
                }
            }

            DiscardCharacterPreparationMessageBoxOnClosed(messageBox);
        }

        private void DiscardCharacterPreparationMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Accepted -= DiscardCharacterPreparationMessageBoxOnAccepted;
            messageBox.Closed -= DiscardCharacterPreparationMessageBoxOnClosed;
            messageBox.Hide();
        }

        /// <summary>
        /// Hides the controller and detaches all four click handlers. BoostClick is removed from
        /// both controllers, although only the normal one ever had it attached.
        /// </summary>
        private void CancelSubscriptions(TavernTrainUIController ui)
        {
            ui.gameObject.SetActive(false);
            ui.InfoClick -= OnInfoClick;
            ui.InstantTrainClick -= OnInstantTrainClick;
            ui.CancelTrainClick -= OnCancelTrainClick;
            ui.BoostClick -= OnBoostClick;
        }

        /// <summary>
        /// The price shown is the one at the moment of the click. While the box stays open, the
        /// update activity keeps rewriting the same accept-button text.
        /// </summary>
        private void OnInstantTrainClick()
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            if (tavern == null)
            {
                return;
            }

            var remainingGems = GemsMath.ConvertToGems(tavern.PreparationTimeRemains,
                ReferenceDataScenario.Instance.GemsTimePriceLevels);
            
            UIMessageBoxController messageBox = Controller.Tavern.InstantTrainMessageBox;
            messageBox.AcceptButtonController.Text = remainingGems.ToString();
            messageBox.Accepted += InstantTrainMessageBoxOnAccepted;
            messageBox.Closed += InstantTrainMessageBoxOnClosed;
            messageBox.Show();
        }

        private void InstantTrainMessageBoxOnAccepted(UIMessageBoxController messageBox)
        {
            var tavern = TavernsManager.Instance.GetAvatar(TileComponent.Id);
            if (tavern != null)
            {
                var player = PlayerIdentityScenario.Instance.Player;
                // The price is computed again at accept time, so the charge matches the time left
                // when the player confirms, not when the box opened.
                var gemsToSpend = GemsMath.ConvertToGems(tavern.PreparationTimeRemains, ReferenceDataScenario.Instance.GemsTimePriceLevels);

                SollaRix.Services.Containers.Champions.ChampionsCatalogEntryContainer champion = tavern.GetChampionsCatalogEntryContainer();
                // For example, a cost of 40 with 25 crystals fails this check and opens the
                // crystals box with a shortfall of 15.
                if (player.Crystals >= gemsToSpend)
                {
                    // Read before the instant finish, so the event reports the preparation time
                    // before that call runs.
                    TimeSpan spendTime = tavern.PreparationTimeRemains;
                    // The crystals are taken off the local player record first, and
                    // UpdatePlayerBill is called afterwards.
                    PlayerIdentityScenario.Instance.Player.Crystals -= gemsToSpend;
                    PlayerIdentityScenario.Instance.UpdatePlayerBill();
                    tavern.InstantFinishChampionPreparation();

                    // Records the crystal spend for analytics. Cost and Amount use no decimal
                    // places, and Amount is the skipped time in whole seconds.
                    SollaRix.Client.Analytics.StatisticsArgValue.SendEvent(
                                        SollaRix.Client.Analytics.Statistics.Instance,
                                        SollaRix.Client.Analytics.StatisticsEvents.Crystals_spend,
                                        new System.Collections.Generic.Dictionary<string, string>()
                                        {
                                            {"Item", champion.Class},
                                            {"Cost", gemsToSpend.ToString("F0")},
                                            {"Amount", spendTime.TotalSeconds.ToString("f0")},
                                            {"Player_Level", PlayerIdentityScenario.Instance.Player.CurrentLevel.ToString()},
                                            {"TH_Level", BuildingProcessScenario.Instance.TownHallLevel.ToString()},
                                        });
                }
                else
                {
                    UIMaskedMessageBoxController lowCrystalsMessageBox = Controller.Tavern.CrystalsMessageBox;
                    // Here the shortfall goes into the message mask, whereas OnBoostClick puts it
                    // into the title mask of the same box.
                    lowCrystalsMessageBox.SetMessageMaskValue("%QUANTITY", gemsToSpend - player.Crystals);
                    lowCrystalsMessageBox.Accepted += CrystalsMessageBoxOnAccepted;
                    lowCrystalsMessageBox.Closed += CrystalsMessageBoxOnClosed;
                    lowCrystalsMessageBox.Show();
                }
            }
            // The instant-training box is closed and detached in every path, including when the
            // avatar is gone or the crystals box has just opened.
            InstantTrainMessageBoxOnClosed(messageBox);
        }

        private void InstantTrainMessageBoxOnClosed(UIMessageBoxController messageBox)
        {
            messageBox.Hide();
            messageBox.Accepted -= InstantTrainMessageBoxOnAccepted;
            messageBox.Closed -= InstantTrainMessageBoxOnClosed;

        }
        private void OnInfoClick()
        {
            Debug.LogWarning("Not implemented yet");
        }

        /// <summary>
        /// Both controllers are detached because this method does not know which one Handle showed.
        /// The activity is then stopped and cleared.
        /// </summary>
        public override void Cancel()
        {
            CancelSubscriptions(Controller.Tavern.TrainNormalContextUI);
            CancelSubscriptions(Controller.Tavern.TrainBoostContextUI);

            _activity.StopExecution();
            _activity = null;

        }
    }
}
