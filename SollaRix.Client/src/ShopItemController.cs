using System;
using System.Globalization;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums;
using UnityEngine;

/// <summary>
/// Base of one shop entry. A tap on the entry runs OnItemClicked while it is active; UpdateData
/// refreshes its texts whenever its section asks. Each entry shows one of three panels: the price,
/// "can't be built any more", or the town hall level that unlocks more (which the shield entry
/// uses for its cooldown).
/// </summary>
public abstract class ShopItemController : MonoBehaviour
{
    /// <summary>
    /// What the entry sells: a catalog title, a resource type name or a shield name, by entry kind.
    /// </summary>
    [SerializeField]
    private string _item;

    /// <summary>
    /// A number for the entry kind: a shield id, a share of the capacity in percent or a crystal
    /// pack amount.
    /// </summary>
    [SerializeField]
    private int _itemAmount;

    public UILabel TitleLabel;
    public UILabel DescriptionLabel;
    public UISprite IconSprite;
    public UILabel AmountLabel;
    public UILabel PriceLabel;
    public UILabel BuildTimeLabel;

    public GameObject PricePanel;
    public GameObject ExpiredPanel;
    public GameObject UpgradeTownHallPanel;
    public UILabel UpgradeTownHallLabel;

    protected ShopController shopController;

    private ShopSection _section;
    private bool _isActive = true;

    public string Item
    {
        get { return _item; }
        set { _item = value; }
    }

    public int ItemAmount
    {
        get { return _itemAmount; }
        set { _itemAmount = value; }
    }

    /// <summary>
    /// An inactive entry is drawn greyed out and ignores taps.
    /// </summary>
    public bool IsActive
    {
        get { return _isActive; }
        set
        {
            _isActive = value;
            var button = GetComponent<UIButton>();
            if (button != null)
            {
                button.isEnabled = value;
            }
        }
    }

    public string Title
    {
        set { SetText(TitleLabel, value); }
    }

    public string Description
    {
        set { SetText(DescriptionLabel, value); }
    }

    public string Amount
    {
        set { SetText(AmountLabel, value); }
    }

    public string Price
    {
        set { SetText(PriceLabel, value); }
    }

    public string BuildTime
    {
        set { SetText(BuildTimeLabel, value); }
    }

    /// <summary>
    /// A sprite name of the icon's atlas.
    /// </summary>
    public string Icon
    {
        set
        {
            if (IconSprite != null)
            {
                IconSprite.spriteName = value;
            }
        }
    }

    /// <summary>
    /// Called once by the section when the shop is set up; the texts are filled later, by
    /// UpdateData.
    /// </summary>
    public virtual void Initialize(ShopController shopController, ShopSection section)
    {
        this.shopController = shopController;
        _section = section;
    }

    /// <summary>
    /// Refreshes the entry from the current player and catalog data.
    /// </summary>
    protected abstract void UpdateData();

    protected abstract void OnItemClicked();

    /// <summary>
    /// Runs UpdateData for the section; entries not yet initialized are skipped.
    /// </summary>
    internal void Refresh()
    {
        if (shopController != null)
        {
            UpdateData();
        }
    }

    public void ShowPrices()
    {
        SetPanels(true, false, false);
    }

    public void ShowExpired()
    {
        SetPanels(false, true, false);
    }

    public void ShowUpgradeTownHall()
    {
        SetPanels(false, false, true);
    }

    public void SetTownHallLevel(int townHallLevel)
    {
        SetText(UpgradeTownHallLabel, townHallLevel.ToString(CultureInfo.InvariantCulture));
    }

    public void SetShieldCooldown(TimeSpan cooldown)
    {
        SetText(UpgradeTownHallLabel, cooldown.ToUIString());
    }

    /// <summary>
    /// Asks the shop to close through the section's onClose.
    /// </summary>
    protected void CloseSection()
    {
        if (_section != null)
        {
            _section.onClose.SafeInvoke(_section);
        }
    }

    /// <summary>
    /// Fills a building or trap entry from its bin: built over total, e.g. "2/3", and while one is
    /// free the price, build time and a price colour for whether the player can pay it. With none
    /// free it shows the town hall level that unlocks more, or that no more can be built.
    /// </summary>
    protected void InitializeSimpleItem(QuantityBin bin)
    {
        var id = Item;
        var contains = bin.Contains(id);
        int totalCount = contains ? bin.TotalCountOf(id) : 0;
        int freeCount = contains ? bin.FreeCountOf(id) : 0;

        Amount = string.Format("{0}/{1}", totalCount - freeCount, totalCount);
        IsActive = freeCount > 0;

        if (IsActive)
        {
            ShowPrices();

            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(id);
            if (catalogItem == null)
            {
                Debug.LogError("Catalog item not found for " + id, this);
                return;
            }

            Price = catalogItem.BuildPrice.ToString(CultureInfo.InvariantCulture);
            BuildTime = catalogItem.BuildTime.ToUIString();
            if (PriceLabel != null)
            {
                PriceLabel.color = IsEnoughResourcesToBuild(catalogItem, PlayerIdentityScenario.Instance.Player)
                                   ? shopController.ItemAvailableColor
                                   : shopController.ItemUnavailableColor;
            }
        }
        else
        {
            var nextTownHallLevel = bin.NextTownHallLevel(id);
            if (nextTownHallLevel > 0)
            {
                SetTownHallLevel(nextTownHallLevel);
                ShowUpgradeTownHall();
            }
            else
            {
                ShowExpired();
            }
        }
    }

    /// <summary>
    /// Makes a tile, trap or building of that asset type at the grid cell under the camera centre,
    /// ready to be dragged; PlaceToMap then puts it on the map.
    /// </summary>
    protected TileComponent CreateTileContainer(string id, SyncAssetCollection collection)
    {
        var prefab = collection.GetItem(id).CityPrefab;
        var structure = new Structure { Id = CityBuilderController.GetNextId(PlayerIdentityScenario.Instance.PlayerMap), Type = id, Position = CityBuilderController.Instance.CameraCenterCell };

        var tileComponent = PlayerMapLoader.CreateDragableTileComponent(structure, prefab);
        tileComponent.transform.parent = MapManager.Instance.MapTransform;
        return tileComponent;
    }

    /// <summary>
    /// Adds the new piece to the edit session, opening one if needed, and selects it. A piece that
    /// overlaps others stays picked up so the player drags it to a free cell. It is built and paid
    /// for when the player applies the changes.
    /// </summary>
    protected void PlaceToMap(TileComponent tileComponent)
    {
        var editController = EditController.Instance;
        if (!editController.Active)
        {
            editController.Activate(PlayerMapLoader.Instance.MapContainer);
        }

        editController.New(tileComponent);
        if (editController.HaveConflicts(tileComponent))
        {
            ObjectsDragController.PickUp(tileComponent);
        }

        ObjectsDragController.Instance.SelectedComponent = tileComponent;
    }

    /// <summary>
    /// Gold and elixir are compared with what the storages hold, crystals with the player's.
    /// </summary>
    protected static bool IsEnoughResourcesToBuild(TbCatalogItemContainer catalogItem, PlayerContainer player)
    {
        switch (catalogItem.BuildPriceResourceType)
        {
            case ResourceTypes.Gold:
            case ResourceTypes.Mana:
                return BuildingProcessScenario.Instance.GetResourceAmount(catalogItem.BuildPriceResourceType) >= catalogItem.BuildPrice;
            case ResourceTypes.Gems:
                return player.Crystals >= catalogItem.BuildPrice;
            default:
                return true;
        }
    }

    private void OnClick()
    {
        if (!IsActive)
        {
            return;
        }

        OnItemClicked();
    }

    private void SetPanels(bool price, bool expired, bool upgradeTownHall)
    {
        if (PricePanel != null)
        {
            PricePanel.SetActive(price);
        }
        if (ExpiredPanel != null)
        {
            ExpiredPanel.SetActive(expired);
        }
        if (UpgradeTownHallPanel != null)
        {
            UpgradeTownHallPanel.SetActive(upgradeTownHall);
        }
    }

    private static void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
