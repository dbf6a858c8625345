using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionInfo;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.MagicForge
{
    /// <summary>
    /// Magic forge window. It matches the champions the forge can upgrade to fixed slots by type,
    /// or shows the upgrade in progress. Activating a slot pays the upgrade in gold, offers
    /// crystals for a shortfall or sends the player to the shop; the info button shows the upgrade
    /// in the champion window, whose upgrade button does the same.
    /// </summary>
    public sealed class MagicForgeWindowController : MonoBehaviour
    {
        public UIButtonController CloseButtonController;
        public MagicForgeItemController[] ItemControllers;
        public ChampionInfoWindowController ChampionInfoWindowController;

        public UIMaskedMessageBoxController ResourcesMessageBox;
        public UIMaskedMessageBoxController CrystalsMessageBox;

        public Color AvailablePriceColor = Color.white;
        public Color UnavailablePriceColor = Color.red;

        /// <summary>
        /// Set by ShowStall and ShowProgress; the slot and message box handlers act on it.
        /// </summary>
        private MagicForgeAvatar _magicForge;
        /// <summary>
        /// These carry values from a slot click to the message box handlers that run later.
        /// </summary>
        private int _lastCharId;
        private long _crystalsRequired;
        /// <summary>
        /// The champion shown in the champion window from this window, -1 when none is; its upgrade
        /// button upgrades this one.
        /// </summary>
        private int _infoCharId = -1;

        #region forge interface

        /// <summary>
        /// Each slot takes the lowest level the forge can upgrade its champion type to; slots with
        /// none are shown as unavailable. The price is coloured by whether the gold held covers it.
        /// </summary>
        public void ShowStall(MagicForgeAvatar magicForge)
        {
            _magicForge = magicForge;
            var availableChampions = magicForge.GetAvailableChampions();
            var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

            foreach (var item in ItemControllers)
            {
                PlayerChampionBuildingContainer container = null;
                ChampionsCatalogEntryContainer entry = null;
                foreach (var championBuilding in availableChampions)
                {
                    var catalogEntry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(championBuilding.CharId);
                    if (catalogEntry == null)
                    {
                        Debug.LogError("Champion catalog entry not found for " + championBuilding.CharId);
                        continue;
                    }

                    if (catalogEntry.Type != item.ChampionType) continue;

                    if (entry == null || catalogEntry.Level < entry.Level)
                    {
                        container = championBuilding;
                        entry = catalogEntry;
                    }
                }

                item.MagicForge = magicForge;
                item.Container = container;
                if (entry == null)
                {
                    item.ShowUnavailable();
                }
                else
                {
                    var price = (int) entry.UpgradePrice;
                    item.ShowPrice(price, gold >= price ? AvailablePriceColor : UnavailablePriceColor, entry.UpgradeTime);
                }
            }

            _infoCharId = -1;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// The slot of the champion being upgraded shows the progress; the others are unavailable
        /// until the upgrade ends.
        /// </summary>
        public void ShowProgress(MagicForgeAvatar magicForge)
        {
            _magicForge = magicForge;
            var upgrading = magicForge.GetChampionCatalogEntryContainer();

            foreach (var item in ItemControllers)
            {
                item.MagicForge = magicForge;
                item.Container = null;
                if (upgrading != null && upgrading.Type == item.ChampionType)
                {
                    item.ShowInProgress();
                }
                else
                {
                    item.ShowUnavailable();
                }
            }

            _infoCharId = -1;
            gameObject.SetActive(true);
        }

        #endregion

        #region unity

        private void Awake()
        {
            if (CloseButtonController == null)
            {
                Debug.LogError("CloseButtonController reference missing", this);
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

            if (ChampionInfoWindowController != null)
            {
                ChampionInfoWindowController.UpgradeChampion += OnUpgradeChampion;
            }
            else
            {
                Debug.LogError("ChampionInfoWindowController reference missing", this);
            }

            CloseButtonController.Click += CloseButtonControllerOnClick;
        }

        #endregion

        private void CloseButtonControllerOnClick(UIButtonController uiButtonController)
        {
            gameObject.SetActive(false);
        }

        private void OnActivateItem(MagicForgeItemController itemController)
        {
            StartUpgrade(itemController.Container.CharId);
        }

        /// <summary>
        /// The champion window replaces this window and compares the champion's current level with
        /// the one the slot upgrades to; its Back button brings this window back.
        /// </summary>
        private void OnShowInfoClick(MagicForgeItemController itemController)
        {
            var toChampion = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(itemController.Container.CharId);
            if (toChampion == null)
            {
                Debug.LogError("Champion catalog entry not found for " + itemController.Container.CharId);
                return;
            }

            var fromChampion = toChampion.GetPreviousLevel() ?? toChampion;
            ChampionInfoWindowController.ShowUpgrade(fromChampion, toChampion, true);
            _infoCharId = toChampion.Id;

            gameObject.SetActive(false);
        }

        private void OnUpgradeChampion()
        {
            if (_infoCharId < 0) return;

            var charId = _infoCharId;
            _infoCharId = -1;
            StartUpgrade(charId);
        }

        /// <summary>
        /// With enough gold the upgrade starts at once and the window closes. Otherwise only the
        /// shortfall is priced in crystals, e.g. a price of 500 with 300 gold offers 200 gold, and
        /// the accept button colour shows whether the crystals held cover it.
        /// </summary>
        private void StartUpgrade(int charId)
        {
            var entry = ReferenceDataScenario.Instance.GetChampionsCatalogEntry(charId);
            if (entry == null)
            {
                Debug.LogError("Champion catalog entry not found for " + charId);
                return;
            }

            _lastCharId = charId;
            var price = (int) entry.UpgradePrice;
            var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);

            if (gold >= price)
            {
                _magicForge.StartChampionUpgrade(charId);
                gameObject.SetActive(false);
                return;
            }

            long missingGold = price - gold;
            _crystalsRequired = GemsResourcesMath.ConvertResourcesToGems(missingGold, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
            var player = PlayerIdentityScenario.Instance.Player;

            if (player.Crystals >= _crystalsRequired)
            {
                ResourcesMessageBox.Accepted += ResourcesMessageBoxOnAcceptedCrystalsOk;
                ResourcesMessageBox.AcceptButtonController.Label.color = AvailablePriceColor;
            }
            else
            {
                ResourcesMessageBox.Accepted += ResourcesMessageBoxOnAcceptedCrystalsMissing;
                ResourcesMessageBox.AcceptButtonController.Label.color = UnavailablePriceColor;
            }

            ResourcesMessageBox.Closed += ResourcesMessageBoxOnClosed;
            ResourcesMessageBox.SetTitleMaskValue("%RESOURCE", "gold");
            ResourcesMessageBox.SetMessageMaskValue("%QUANTITY", missingGold);
            ResourcesMessageBox.SetMessageMaskValue("%RESOURCE", "gold");
            ResourcesMessageBox.AcceptButtonController.Text = _crystalsRequired.ToString(CultureInfo.InvariantCulture);
            ResourcesMessageBox.Show();
        }

        /// <summary>
        /// Removes both possible Accepted handlers because which one was attached is not tracked.
        /// </summary>
        private void ResourcesMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
        {
            ResourcesMessageBox.Hide();

            ResourcesMessageBox.Accepted -= ResourcesMessageBoxOnAcceptedCrystalsOk;
            ResourcesMessageBox.Accepted -= ResourcesMessageBoxOnAcceptedCrystalsMissing;
            ResourcesMessageBox.Closed -= ResourcesMessageBoxOnClosed;
        }

        /// <summary>
        /// The upgrade starts with the shortfall made up with crystals by the server.
        /// </summary>
        private void ResourcesMessageBoxOnAcceptedCrystalsOk(UIMessageBoxController uiMessageBoxController)
        {
            ResourcesMessageBoxOnClosed(uiMessageBoxController);

            _magicForge.StartChampionUpgrade(_lastCharId, true);

            gameObject.SetActive(false);
        }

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

        private void CrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
        {
            // The window and dialog close before the shop's treasure section opens.
            gameObject.SetActive(false);

            CrystalsMessageBoxOnClosed(uiMessageBoxController);

            GameUI.ShopController.OpenTreasureSection(false);
        }
    }
}
