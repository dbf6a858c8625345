/*
 * Drives the shop entry for hut builders. It reads the free count of each HutBuilder catalog item
 * from the buildings bin and decides from that whether the entry is active and what it shows. On
 * click it pulls one copy from the bin and places it on the map.
 */
using System.Globalization;
using System.Linq;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Scripts;
using SollaRix.Services.Containers;
using SollaRix.UIScreens.Builder.Notifications;

public class BuildersRoomShopItemController : ShopItemController
{
    protected override void UpdateData()
    {
        QuantityBin buildingsBin = ObjectsSequenceManager.Instance.BuildingsBin;
        TbCatalogItemContainer itemContainer = null;
        bool isEnabled = false;

        var buildingItems = ReferenceDataScenario.Instance.GetCatalogItems(TbTypes.HutBuilder);
        var buildingItemsArray = buildingItems.ToArray();
        // Stops at the first catalog item with a free count above zero. If none has one,
        // itemContainer is left as the last item and isEnabled stays false.
        foreach (var catalogItem in buildingItemsArray)
        {
            int freeCount = buildingsBin.FreeCountOf(catalogItem.Title);
            itemContainer = catalogItem;

            if (freeCount > 0)
            {
                isEnabled = true;
                break;
            }
        }

        IsActive = isEnabled;
        Item = string.Empty;

        // This is only null when the catalog returned no HutBuilder items, in which case the entry
        // stays inactive with an empty Item.
        if (itemContainer == null)
        {
            return;
        }

        // Amount shows the catalog items without free copies over all items. With 3 items and 1
        // free, availableCount is 1 and the label reads "2/3".
        int maxCount = buildingItemsArray.Length;
        int availableCount = 0;
        foreach (var catalogItem in buildingItemsArray)
        {
            int freeCount = buildingsBin.FreeCountOf(catalogItem.Title);
            if (freeCount > 0)
            {
                ++availableCount;
            }
        }
        if (availableCount > 0)
        {
            Price = itemContainer.BuildPrice.ToString(CultureInfo.InvariantCulture);
            Item = itemContainer.Title;
            BuildTime = itemContainer.BuildTime.TotalSeconds.ToString(CultureInfo.InvariantCulture) + "s";
            Amount = string.Format("{0}/{1}", maxCount - availableCount, maxCount);
            // The price turns to the unavailable colour when the player holds fewer crystals than
            // the build price.
            PriceLabel.color = PlayerIdentityScenario.Instance.Player.Crystals < itemContainer.BuildPrice
                ? shopController.ItemUnavailableColor
                : shopController.ItemAvailableColor;

            ShowPrices();
        }
        else
        {
            ShowExpired();
        }
    }

    protected override void OnItemClicked()
    {
        string id = Item;
        SyncAssetCollection syncCollection = SyncAssetCollections.Buildings;
        QuantityBin quantityBin = ObjectsSequenceManager.Instance.BuildingsBin;

        if (!syncCollection.Contains(id))
        {
            Debug.LogError(id + " not found in buildings collection!");
            return;
        }

        // Only a successful pull places a piece, but resources are refreshed and the section is
        // closed either way.
        if (quantityBin.Pull(id))
        {
            var container = CreateTileContainer(id, syncCollection);
            PlaceToMap(container);
        }

        shopController.UpdateCurrentResources();

        CloseSection();
    }
}
