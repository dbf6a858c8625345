/*
 * Shows a building info popup for a tile, either in info mode or in upgrade mode, and starts the
 * upgrade flow from it. ShowInfo and ShowUpgrade fill the shared title, icon, description and
 * upgrade panels from the tile's catalog item. They pick a type-specific window by building type,
 * and then ShowGeneral subscribes the button handlers, activates the popup and lets that window
 * fill its own fields. Hide reverses all of this, so each show is expected to be followed by one
 * Hide. The upgrade button hands the tile to an upgrade scenario, and its success or shop outcome
 * closes the popup.
 */
using System;
using System.Text;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIControllers.Scenarios;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Extensions.AtlasTools;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Info
{

    /// <summary>
    /// Holds one window object per group of building types and one shared frame; _tileComponent and
    /// _infoWindow carry the current tile and window from a show call to the button handlers and to
    /// Hide.
    /// </summary>
    public class InfoWindowsController : MonoBehaviour
    {
        private const string DummyAtlasInfo = "Traps.info_mineLvl1";
        private const string DummyDescription = "Need description from server";

        [SerializeField]
        private TavernInfoWindowControls _tavernInfoWindowControls;
        [SerializeField]
        private StorageInfoWindowControls _elixirStorageInfoWindowControls;
        [SerializeField]
        private StorageInfoWindowControls _goldStorageInfoWindowControls;
        [SerializeField]
        private MineInfoWindowControls _elixirMineInfoWindowControls;
        [SerializeField]
        private MineInfoWindowControls _goldMineInfoWindowControls;
        [SerializeField]
        private MainHallInfoWindowControls _mainHallInfoWindowControls;
        [SerializeField]
        private TileInfoWindowControls _tileInfoWindowControls;
        [SerializeField]
        private TrapInfoWindowControls _trapInfoWindowControls;
        /// <summary>
        /// Frame parts used by every building type: title, icon, both close buttons, and the
        /// description and upgrade panels.
        /// </summary>
        [SerializeField]
        private InfoWindowControls _controls;
        /// <summary>
        /// Handed to the storage and mine windows in Awake, and used here for the upgrade cost
        /// icon.
        /// </summary>
        [SerializeField]
        private UIResourceIconsConfig _resourceIcons;

        /// <summary>
        /// When this is not assigned, clicking the upgrade button does nothing.
        /// </summary>
        [SerializeField]
        private UIUpgradeBuildingScenario _upgradeBuildingScenario;

        /// <summary>
        /// These are plain objects, not components, so they get their serialized controls only
        /// through the assignments in Awake.
        /// </summary>
        private readonly TavernInfoWindow _tavernInfoWindow = new TavernInfoWindow();
        private readonly StorageInfoWindow _elixirStorageInfoWindow = new StorageInfoWindow();
        private readonly StorageInfoWindow _goldStorageInfoWindow = new StorageInfoWindow();
        private readonly MineInfoWindow _elixirMineInfoWindow = new MineInfoWindow();
        private readonly MineInfoWindow _goldMineInfoWindow = new MineInfoWindow();
        private readonly MainHallInfoWindow _mainHallInfoWindow = new MainHallInfoWindow();
        private readonly TileInfoWindow _tileInfoWindow = new TileInfoWindow();
        private readonly TrapInfoWindow _trapInfoWindow = new TrapInfoWindow();
        private UIMaskedMessageBoxController _releaseBuilderMessageBox;

        /// <summary>
        /// The window chosen by the last SetInfoWindowType call; it is null for building types that
        /// have no extra panel.
        /// </summary>
        private IInfoWindow _infoWindow = null;

        /// <summary>
        /// The tile from the last show call; OnUpgardeButtonClick passes it to the upgrade
        /// scenario.
        /// </summary>
        private TileComponent _tileComponent;

        /// <summary>
        /// ShowGeneral activates this object before it calls the chosen window's Show, so if the
        /// object starts inactive, Awake has already wired the controls by the time they are used.
        /// </summary>
        private void Awake()
        {
            _tavernInfoWindow.Controls = _tavernInfoWindowControls;
            _elixirStorageInfoWindow.Controls = _elixirStorageInfoWindowControls;
            _elixirStorageInfoWindow.ResourceIcons = _resourceIcons;
            _goldStorageInfoWindow.Controls = _goldStorageInfoWindowControls;
            _goldStorageInfoWindow.ResourceIcons = _resourceIcons;
            _elixirMineInfoWindow.Controls = _elixirMineInfoWindowControls;
            _elixirMineInfoWindow.ResourceIcons = _resourceIcons;
            _goldMineInfoWindow.Controls = _goldMineInfoWindowControls;
            _goldMineInfoWindow.ResourceIcons = _resourceIcons;
            _mainHallInfoWindow.Controls = _mainHallInfoWindowControls;
            _tileInfoWindow.Controls = _tileInfoWindowControls;
            _trapInfoWindow.Controls = _trapInfoWindowControls;
        }

        /// <summary>
        /// Starts as an empty lambda so it is never null; Hide sets it back to one, which drops
        /// every subscriber.
        /// </summary>
        public event Action<UIButtonController> UpgradeButtonClick = a => { };

        public void Hide()
        {
            if (_infoWindow != null)
            {
                _infoWindow.Hide();
            }
            gameObject.SetActive(false);
            // Removes the handlers that ShowGeneral added. Without this, each later show would add
            // another copy and a single click would run Hide several times.
            _controls.CloseButton.Click -= OnCloseButtonClick;
            _controls.GlobalBackgroundButton.Click -= OnCloseButtonClick;
            _controls.UpgradeControls.UpgardeButton.Click -= OnUpgardeButtonClick;
            UpgradeButtonClick = a => { };
        }

        /// <summary>
        /// Info mode shows the description, hides the note title and the upgrade panel, then shows
        /// the frame with showUpgradeInfo set to false.
        /// </summary>
        public void ShowInfo(TileComponent tileComponent)
        {
            _tileComponent = tileComponent;

            var catalogId = tileComponent.CatalogId;
            var item = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);

            // Must run before ShowGeneral, because ShowGeneral calls Show on the window chosen
            // here.
            SetInfoWindowType(tileComponent);
            _controls.DescriptionControls.DescriptionControlsContainer.gameObject.SetActive(true);
            _controls.DescriptionControls.DescriptionNoteTitle.gameObject.SetActive(false);
            _controls.UpgradeControls.UpgradeControlsContainer.gameObject.SetActive(false);

            // See GetTitle: a nameless level 2 GoldStorage gets the title "Gold Storage Level 2".
            _controls.Title.text = GetTitle(item);
            _controls.DescriptionControls.Description.text = GetDescription(item);

            ShowIcon(item.Icon);

            ShowGeneral(catalogId, false);
        }

        /// <summary>
        /// With canUpgrade true, the cost, time and experience come from the next-level catalog
        /// item; with false, the town hall level needed is shown instead.
        /// </summary>
        public void ShowUpgrade(TileComponent tileComponent, bool canUpgrade)
        {
            _tileComponent = tileComponent;

            var catalogId = tileComponent.CatalogId;
            var item = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);

            SetInfoWindowType(tileComponent);
            // Only Gold and Mana set the cost icon; any other resource type leaves the sprite as
            // it was.
            switch (item.BuildPriceResourceType)
            {
                case ResourceTypes.Gold:
                    AtlasHolder.ShowIcon(_controls.UpgradeControls.ResourceIcon, _resourceIcons.GoldPath, false);
                    break;
                case ResourceTypes.Mana:
                    AtlasHolder.ShowIcon(_controls.UpgradeControls.ResourceIcon, _resourceIcons.ElixirPath, false);
                    break;
            }

            if (canUpgrade)
            {
                _controls.DescriptionControls.DescriptionControlsContainer.gameObject.SetActive(false);
                _controls.UpgradeControls.UpgradeControlsContainer.gameObject.SetActive(true);
                var upgradeItem = ReferenceDataScenario.Instance.GetCatalogItem(item.NextLevelId);
                // If there is no next level, it logs and returns before ShowGeneral, so the popup
                // is not activated and no button handlers are attached.
                if (upgradeItem == null)
                {
                    Debug.LogError("Can't upgrade " + tileComponent.TileType);
                    return;
                }
                // The frame title names the target level, while the panel title below keeps the
                // current name and level.
                _controls.Title.text = "Upgrade to level " + upgradeItem.Level;

                _controls.UpgradeControls.Title.text = GetTitle(item);
                _controls.UpgradeControls.CostInfo.text = upgradeItem.BuildPrice.ToUIString();
                _controls.UpgradeControls.TimeInfo.text = upgradeItem.BuildTime.ToUIString();
                _controls.UpgradeControls.ExperienceGainedInfo.text = "+ " + upgradeItem.ExpirienceGained.ToUIString();
                ShowIcon(item.Icon);
            }
            else
            {
                _controls.DescriptionControls.DescriptionControlsContainer.gameObject.SetActive(true);
                _controls.DescriptionControls.DescriptionNoteTitle.gameObject.SetActive(true);
                _controls.UpgradeControls.UpgradeControlsContainer.gameObject.SetActive(false);

                _controls.Title.text = GetTitle(item);
                // For example, a building whose allowed level first changes at town hall 4 shows
                // "You need to upgrade your Town Hall to level 4".
                _controls.DescriptionControls.Description.text = "You need to upgrade your Town Hall to level " +
                                                                 CalculateNextTownHallLevel(tileComponent);

                ShowIcon(item.Icon);
            }
            ShowGeneral(catalogId, canUpgrade);
        }

        /// <summary>
        /// This is the common tail of both show calls. It subscribes the handlers and activates the
        /// popup, and only then lets the type window fill in.
        /// </summary>
        private void ShowGeneral(int catalogId, bool showUpgradeInfo)
        {
            _controls.CloseButton.Click += OnCloseButtonClick;
            _controls.GlobalBackgroundButton.Click += OnCloseButtonClick;
            _controls.UpgradeControls.UpgardeButton.Click += OnUpgardeButtonClick;

            gameObject.SetActive(true);
            if (_infoWindow != null)
            {
                _infoWindow.Show(catalogId, showUpgradeInfo);
            }
        }

        private void SetInfoWindowType(TileComponent tileComponent)
        {
            var catalogId = tileComponent.CatalogId;
            var buildingType = ReferenceDataScenario.Instance.GetBuildingType(catalogId);
            // Deco1 to Deco3 and Wall share the tile window. Any other type clears _infoWindow, so
            // ShowGeneral does not call Show on a window left over from an earlier tile.
            switch (buildingType)
            {
                case TbTypes.Tavern:
                    _infoWindow = _tavernInfoWindow;
                    break;
                case TbTypes.ManaStorage:
                    _infoWindow = _elixirStorageInfoWindow;
                    break;
                case TbTypes.GoldStorage:
                    _infoWindow = _goldStorageInfoWindow;
                    break;
                case TbTypes.ManaMine:
                    _infoWindow = _elixirMineInfoWindow;
                    break;
                case TbTypes.GoldMine:
                    _infoWindow = _goldMineInfoWindow;
                    break;
                case TbTypes.TownHall:
                    _infoWindow = _mainHallInfoWindow;
                    break;
                case TbTypes.Deco1:
                case TbTypes.Deco2:
                case TbTypes.Deco3:
                case TbTypes.Wall:
                    _infoWindow = _tileInfoWindow;
                    break;
                case TbTypes.Trap:
                    _infoWindow = _trapInfoWindow;
                    break;
                default:
                    _infoWindow = null;
                    return;
            }
        }

        /// <summary>
        /// Both the close button and the background button come here.
        /// </summary>
        private void OnCloseButtonClick(UIButtonController buttonController)
        {
            Hide();
        }

        /// <summary>
        /// Puts a space before each uppercase letter after the first: "GoldStorage" becomes "Gold
        /// Storage" and "ABC" becomes "A B C". Null or empty input returns an empty string.
        /// </summary>
        private string InsertSpaces(string input)
        {
            var result = new StringBuilder();
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // The first character is copied as it is, so there is never a leading space, even when
            // it is uppercase.
            result.Append(input[0]);
            for (int i = 1, length = input.Length; i < length; i++)
            {
                var c = input[i];
                if (char.IsUpper(c))
                {
                    result.Append(" ");
                }
                result.Append(c);
            }

            return result.ToString();
        }

        private void ShowIcon(string iconInfo)
        {
            AtlasHolder.ShowIcon(_controls.Icon, iconInfo, true);
        }

        /// <summary>
        /// Subscribes to the scenario's two outcomes just before starting it. Each outcome handler
        /// removes both subscriptions, so whichever fires first also clears the other.
        /// </summary>
        private void OnUpgardeButtonClick(UIButtonController upgradeButton)
        {
            if (_upgradeBuildingScenario != null)
            {
                _upgradeBuildingScenario.Success += UpgradeBuildingScenarioOnSuccess;
                _upgradeBuildingScenario.OpenShop += UpgradeBuildingScenarioOnOpenShop;
                _upgradeBuildingScenario.StartScenario(_tileComponent);
            }
        }

        /// <summary>
        /// The shop outcome only closes the popup; it does not start an upgrade.
        /// </summary>
        private void UpgradeBuildingScenarioOnOpenShop(UIUpgradeBuildingScenario scenario)
        {
            scenario.Success -= UpgradeBuildingScenarioOnSuccess;
            scenario.OpenShop -= UpgradeBuildingScenarioOnOpenShop;
            Hide();
        }

        private void UpgradeBuildingScenarioOnSuccess(UIUpgradeBuildingScenario scenario)
        {
            scenario.Success -= UpgradeBuildingScenarioOnSuccess;
            scenario.OpenShop -= UpgradeBuildingScenarioOnOpenShop;
            // Uses the tile held by the scenario, not _tileComponent, together with the scenario's
            // ReplenishMissingResources flag, and then closes the popup.
            BuildingProcessScenario.Instance.StartUpgrade(scenario.TileComponent.CatalogId, scenario.TileComponent.Id,
                scenario.ReplenishMissingResources);
            Hide();
        }

        /// <summary>
        /// When the catalog name is empty, it falls back to the building type's enum name with
        /// spaces added, then appends " Level " and the level number.
        /// </summary>
        private string GetTitle(TbCatalogItemContainer catalogItem)
        {
            var title = catalogItem.Name;
            if (string.IsNullOrEmpty(title))
            {
                title = InsertSpaces(catalogItem.TowerBuildingType.ToString());
            }
            title = title + " Level " + catalogItem.Level;
            return title;
        }

        /// <summary>
        /// A null or empty description is shown as the DummyDescription text.
        /// </summary>
        private string GetDescription(TbCatalogItemContainer catalogItem)
        {
            var result = catalogItem.Description;
            if (string.IsNullOrEmpty(result))
            {
                result = DummyDescription;
            }
            return result;
        }

        /// <summary>
        /// Steps up from the player's town hall level until the maximum level the leveling list
        /// allows for this building differs from the building's current level, and returns that
        /// town hall level. It returns early with the first town hall level missing from the list.
        /// Example: player at town hall 3, building at level 2, MaxLevel gives 2 at town hall 3 and
        /// 3 at town hall 4, so it returns 4.
        /// </summary>
        private int CalculateNextTownHallLevel(TileComponent tileComponent)
        {
            var successLevelingList = ReferenceDataScenario.Instance.TotalLevelingList;
            var tbCatalogItemContainer = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.CatalogId);
            var currentLevelItem = GetFirstLevelItem(tbCatalogItemContainer);
            // The leveling list is queried with the catalog id of the first item in this
            // building's level chain, which is looked up by that item's Title.
            var currentCatalogId = ReferenceDataScenario.Instance.GetCatalogId(currentLevelItem.Title);
            var level = tbCatalogItemContainer.Level;
            // Starts one below the player's level because the loop increments before its first
            // check, so the first level tried is the player's own.
            var townHallLevel = PlayerIdentityScenario.Instance.Player.TowerHouseLevel - 1;
            while (level == tbCatalogItemContainer.Level)
            {
                townHallLevel++;
                if (!successLevelingList.ContainsLevel(townHallLevel))
                {
                    break;
                }
                // If the list does not contain this building, level never changes, and the loop
                // ends only when a town hall level is missing from the list.
                if (!successLevelingList.ContainsItem(currentCatalogId))
                {
                    continue;
                }
                level = successLevelingList.MaxLevel(townHallLevel, currentCatalogId);
            }
            return townHallLevel;
        }

        /// <summary>
        /// Follows GetPrevLevel links back until there are none left and returns the first item in
        /// the chain; an item with no previous level is returned as it is.
        /// </summary>
        private TbCatalogItemContainer GetFirstLevelItem(TbCatalogItemContainer catalogItem)
        {
            var result = catalogItem;
            while (true)
            {
                var prevLevelItem = result.GetPrevLevel();
                if (prevLevelItem == null)
                {
                    break;
                }
                result = prevLevelItem;
            }
            return result;
        }
    }

    /// <summary>
    /// Serializable so that Unity shows these fields as a nested group in the controller's
    /// Inspector.
    /// </summary>
    [Serializable]
    public sealed class InfoWindowControls
    {
        public UIButtonController CloseButton;
        public UIButtonController GlobalBackgroundButton;
        public UILabel Title;
        public UISprite Icon;
        public CommonDescriptionControls DescriptionControls;
        public CommonUpgradeControls UpgradeControls;
    }

    [Serializable]
    public sealed class CommonUpgradeControls
    {
        public UIWidget UpgradeControlsContainer;
        public UILabel Title;
        public UILabel TimeInfo;
        public UILabel CostInfo;
        public UILabel ExperienceGainedInfo;
        public UIButtonController UpgardeButton;
        public UISprite ResourceIcon;
    }

    [Serializable]
    public class CommonDescriptionControls
    {
        public UIWidget DescriptionControlsContainer;
        public UILabel DescriptionNoteTitle;
        public UILabel Description;
    }

    /// <summary>
    /// Default sprite paths for the resource icons; values serialized in the scene override them.
    /// </summary>
    [Serializable]
    public class UIResourceIconsConfig
    {
        public string GoldPath = "Traps.goldCoinIcon";
        public string ElixirPath = "Traps.elixirDropIcon";
    }
}
