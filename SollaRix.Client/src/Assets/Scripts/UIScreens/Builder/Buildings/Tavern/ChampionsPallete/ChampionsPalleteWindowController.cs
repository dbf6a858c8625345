/*
 * Runs the tavern's champion palette window. Show matches each palette slot to an available
 * champion of the same type and records the tavern. After that, a slot click either opens the info
 * window or tries to start that champion's preparation. Starting a preparation compares the mana
 * price with storage capacity and with the current amount, then pays directly, asks for a storage
 * upgrade, or offers to cover the shortfall with crystals through message boxes. The fields
 * _tavern, _lastCharId and _crystalsRequired carry state from OnActivateItem to the message-box
 * handlers that run later, and each handler removes the subscriptions added before its box was
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionInfo;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Network.Extensions;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionsPallete
{
    public sealed class ChampionsPalleteWindowController : MonoBehaviour
    {
        public UIButtonController CloseButtonController;
        public UILabel Title;
        /// <summary>
        /// Awake wires each slot to this window's info and activate handlers; null elements are
        /// logged and skipped there.
        /// </summary>
        public ChampionsPalleteItemController[] ItemControllers;
        public ChampionInfoWindowController ChampionInfoWindowController;

       

        /// <summary>
        /// Offers to cover a mana shortfall with crystals. Which accept handler it gets depends on
        /// whether the player has enough crystals.
        /// </summary>
        public UIMaskedMessageBoxController ResourcesMessageBox;
        /// <summary>
        /// Shown only after the player accepts the resources offer without having enough crystals.
        /// Accepting this box opens the shop's treasure section.
        /// </summary>
        public UIMaskedMessageBoxController CrystalsMessageBox;




        [SerializeField] private UIMessageBoxController _upgradeStoragesMessageBox;



        /// <summary>
        /// Colors for the crystal price on the resources box's accept button: the first when the
        /// player can afford it, the second when the player cannot.
        /// </summary>
        public Color AvailablePriceColor;
        public Color UnavailablePriceColor;


        private TavernAvatar _tavern;
        /// <summary>
        /// Champion chosen in OnActivateItem. The crystals accept handler reads it later to start
        /// the preparation of that same champion.
        /// </summary>
        private int _lastCharId;
        /// <summary>
        /// Crystal cost of the last shortfall. It is kept so the missing-crystals box can show the
        /// same number after the resources box has closed.
        /// </summary>
        private long _crystalsRequired;

        #region tavern interface

        /// <summary>
        /// For each slot, scans the tavern's available champions for the first whose catalog Type
        /// equals the slot's ChampionType; entries without a catalog container are logged and
        /// skipped. Example: with available types A and B and slots A and C, slot A shows as
        /// available and slot C as unavailable. The tavern is stored only after the loop, and
        /// OnActivateItem reads it, so Show must run before any slot is activated.
        /// </summary>
        public void Show(TavernAvatar tavern)
        {
            var availableChampions = tavern.GetAvailableChampions();


            foreach (var pallete in ItemControllers)
            {
                var found = false;
                for (int i = 0, length = availableChampions.Length; i < length; i++)
                {
                    var chm = availableChampions[i];
                    var cc = chm.GetChampionCatalogEntryContainer();

                    if (cc == null)
                    {
                        Debug.LogError("Champion catalog entry not found for " + chm.CharId);
                        continue;
                    }

                    if(cc.Type != pallete.ChampionType) continue;
                    
                    pallete.ShowAvailble(cc);
                    
                    found = true;
                    break;
                }
                
                if (!found) pallete.ShowUnavailable();
            }

            _tavern = tavern;
            gameObject.SetActive(true);
        }

        #endregion

        #region unity

        /// <summary>
        /// Returns at the first missing required reference, so every later subscription, including
        /// the close button's, is skipped.
        /// </summary>
        private void Awake()
        {
            if (CloseButtonController == null)
            {
                Debug.LogError("CloseButtonController reference missing", this);
                return;
            }

            if (Title == null)
            {
                Debug.LogError("Title reference missing", this);
                return;
            }

            if (ItemControllers == null || ItemControllers.Length == 0)
            {
                Debug.LogError("ItemControllers is null or empty", this);
                return;
            }

           
            for (int i = 0, length = ItemControllers.Length; i < length; i++)
            {
                var itemController = ItemControllers[i];
                if (itemController == null)
                {
                    Debug.LogError("ItemControllers element is null: " + i);
                    continue;
                }

                itemController.ShowInfo += OnShowInfoClick;
                itemController.Activate += OnActivateItem;
            }


            CloseButtonController.Click += CloseButtonControllerOnClick;
        }

        /// <summary>
        /// Subscriptions follow the enabled state. They are added each time the window opens and
        /// removed each time it hides, so they never pile up.
        /// </summary>
        private void OnEnable()
        {
            PlayerIdentityScenario.Instance.PlayerChampionsUpdate += OnPlayerChampionsUpdate;
            PlayerIdentityScenario.Instance.PlayerChampionBuildingsUpdate += OnPlayerChampionBuildingsUpdate;
        }

        private void OnDisable()
        {
            PlayerIdentityScenario.Instance.PlayerChampionsUpdate -= OnPlayerChampionsUpdate;
            PlayerIdentityScenario.Instance.PlayerChampionBuildingsUpdate -= OnPlayerChampionBuildingsUpdate;
        }

        #endregion


        private void OnPlayerChampionsUpdate(List<PlayerChampionContainer> playerChampionContainers)
        {
        }

        private void OnPlayerChampionBuildingsUpdate(List<PlayerChampionBuildingContainer> playerChampionBuildingContainers)
        {
        }



        private void CloseButtonControllerOnClick(UIButtonController uiButtonController)
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Finds the available champion whose catalog Type matches the clicked slot, the same way
        /// Show does. It handles only the first match and then breaks out; if nothing matches,
        /// nothing happens.
        /// </summary>
        private void OnActivateItem(ChampionsPalleteItemController championsPalleteItemController)
        {
            var availableChampions = _tavern.GetAvailableChampions();
            foreach (var chm in availableChampions)
            {
                var cc = chm.GetChampionCatalogEntryContainer();
                if (cc == null)
                {
                    Debug.LogError("Champions catalog entry not found for " + chm.CharId);
                    continue;
                }

                if (cc.Type != championsPalleteItemController.ChampionType) continue;



                // The amount and capacity are for Mana, which the resources box below labels as
                // elixir.
                var elixir = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana);
                var capacity = BuildingProcessScenario.Instance.GetTotalCapacity(ResourceTypes.Mana);

                // Negative when the player is short. With 300 mana and a price of 500, remaining
                // is -200, and 200 is the shortfall used below.
                float remaining = elixir - cc.PreparationPrice;

                _lastCharId = chm.CharId;

                // A price above total storage capacity can never be paid from stored mana. In that
                // case the upgrade-storages box is shown and no purchase is attempted.
                if (cc.PreparationPrice > capacity)
                {
                    if (_upgradeStoragesMessageBox != null)
                    {
                        // Both Closed and Accepted only hide the box and unsubscribe, so either
                        // button ends the prompt.
                        _upgradeStoragesMessageBox.Closed += UpgradeStoragesMessageBoxClosed;
                        _upgradeStoragesMessageBox.Accepted += UpgradeStoragesMessageBoxClosed;


                        string message = _upgradeStoragesMessageBox.Message;

                        // Replaces "%" with the lowercased enum name of Mana.
                        message = message.Replace("%", Enum.GetName(typeof(ResourceTypes), ResourceTypes.Mana).ToLowerInvariant());
                        _upgradeStoragesMessageBox.Show();
                        _upgradeStoragesMessageBox.Message = message;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("Upgrade storages message box reference missing");
                    }



                    return;
                }

                // With enough mana, this starts the preparation with false, removes the price from
                // the stock rounded to a whole number, and closes the window.
                if (remaining >= 0)
                {
                    _tavern.StartChampionPreparation(chm.CharId, false);

                    BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Mana, Mathf.RoundToInt(cc.PreparationPrice));

                    gameObject.SetActive(false);
                }
                else
                {
                    var player = PlayerIdentityScenario.Instance.Player;
                    
                    // Converts the shortfall (200 in the example above) into crystals using the
                    // reference price levels. The cast to long drops any fraction of the float
                    // shortfall before it is negated.
                    _crystalsRequired = GemsResourcesMath.ConvertResourcesToGems(-(long)remaining, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

                    // Both branches show the same box with the shortfall and the crystal cost.
                    // They differ only in the accept handler and the price color.
                    if (player.Crystals >= _crystalsRequired)
                    {
                        ResourcesMessageBox.Accepted += ResourcesMessageBoxOnAcceptedCrystalsOk;
                        ResourcesMessageBox.Closed += ResourcesMessageBoxOnClosed;

                        ResourcesMessageBox.SetTitleMaskValue("%RESOURCE", "elixir");

                        ResourcesMessageBox.SetMessageMaskValue("%QUANTITY", (-remaining).ToString(CultureInfo.InvariantCulture));
                        ResourcesMessageBox.SetMessageMaskValue("%RESOURCE", "elixir");

                        ResourcesMessageBox.AcceptButtonController.Text = _crystalsRequired.ToString(CultureInfo.InvariantCulture);
                        ResourcesMessageBox.AcceptButtonController.Label.color = AvailablePriceColor;

                        ResourcesMessageBox.Show();
                    }
                    else
                    {
                        ResourcesMessageBox.Accepted += ResourcesMessageBoxOnAcceptedCrystalsMissing;
                        ResourcesMessageBox.Closed += ResourcesMessageBoxOnClosed;

                        ResourcesMessageBox.SetTitleMaskValue("%RESOURCE", "elixir");

                        ResourcesMessageBox.SetMessageMaskValue("%QUANTITY", (-remaining).ToString(CultureInfo.InvariantCulture));
                        ResourcesMessageBox.SetMessageMaskValue("%RESOURCE", "elixir");

                        ResourcesMessageBox.AcceptButtonController.Text = _crystalsRequired.ToString(CultureInfo.InvariantCulture);
                        ResourcesMessageBox.AcceptButtonController.Label.color = UnavailablePriceColor;
                        ResourcesMessageBox.Show();
                    }
                }

                break;
            }
        }

        /// <summary>
        /// Removes both possible accept handlers, since only one of them was added depending on the
        /// crystal check, and also the close handler.
        /// </summary>
        private void ResourcesMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            ResourcesMessageBox.Hide();

            ResourcesMessageBox.Accepted -= ResourcesMessageBoxOnAcceptedCrystalsOk;
            ResourcesMessageBox.Accepted -= ResourcesMessageBoxOnAcceptedCrystalsMissing;
            ResourcesMessageBox.Closed -= ResourcesMessageBoxOnClosed;
        }

        /// <summary>
        /// Pays with whatever mana exists by discarding the whole current amount. It then starts
        /// the preparation for _lastCharId with true, where the direct path passes false. Finally
        /// it closes the palette and clears the box's subscriptions.
        /// </summary>
        private void ResourcesMessageBoxOnAcceptedCrystalsOk(UIMessageBoxController uiMessageBoxController)
        {
            var temp = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Mana);
            BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Mana, temp);

            _tavern.StartChampionPreparation(_lastCharId, true);

            gameObject.SetActive(false);

            ResourcesMessageBoxOnClosed(uiMessageBoxController);
        }

        /// <summary>
        /// Closes and unsubscribes the resources box first, then opens the crystals box showing the
        /// stored _crystalsRequired.
        /// </summary>
        private void ResourcesMessageBoxOnAcceptedCrystalsMissing(UIMessageBoxController uiMessageBoxController)
        {
            ResourcesMessageBoxOnClosed(uiMessageBoxController);

            CrystalsMessageBox.Accepted += CrystalsMessageBoxOnAccepted;
            CrystalsMessageBox.Closed += CrystalsMessageBoxOnClosed;
            CrystalsMessageBox.SetMessageMaskValue("%QUANTITY", _crystalsRequired.ToString(CultureInfo.InvariantCulture));

            CrystalsMessageBox.Show();
        }

        private void CrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            CrystalsMessageBox.Accepted -= CrystalsMessageBoxOnAccepted;
            CrystalsMessageBox.Closed -= CrystalsMessageBoxOnClosed;
            CrystalsMessageBox.Hide();
        }

        /// <summary>
        /// Hides the palette and the crystals box, then opens the shop's treasure section.
        /// </summary>
        private void CrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            gameObject.SetActive(false);

            CrystalsMessageBoxOnClosed(uiMessageBoxController);

            GameUI.ShopController.OpenTreasureSection(false);
        }

        /// <summary>
        /// Opens the info window for the slot's stored catalog entry and hides the palette. That
        /// entry is the one set by the slot's last ShowAvailble call.
        /// </summary>
        private void OnShowInfoClick(ChampionsPalleteItemController championsPalleteItemController)
        {
            ChampionInfoWindowController.ShowInfo(championsPalleteItemController.ChampionsCatalogEntry, false);

            gameObject.SetActive(false);
        }


        /// <summary>
        /// Used for both Closed and Accepted. It acts on the box passed in and removes both
        /// subscriptions, so the next price check starts with none attached.
        /// </summary>
        private void UpgradeStoragesMessageBoxClosed(UIMessageBoxController messageBoxController)
        {
            messageBoxController.Hide();

            messageBoxController.Accepted -= UpgradeStoragesMessageBoxClosed;
            messageBoxController.Closed -= UpgradeStoragesMessageBoxClosed;
        }
    }
}
