/*
 * Shop entry for a regular building, filled from the buildings bin through InitializeSimpleItem.
 * On click it needs a free builder before it pulls one copy from the bin and places it on the map.
 */
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.UI;
using SollaRix.UIScreens.Builder.Notifications;
using UnityEngine;


public class BuildingShopItemController : ShopItemController
{

    protected override void UpdateData()
    {
        InitializeSimpleItem(ObjectsSequenceManager.Instance.BuildingsBin);
    }

    protected override void OnItemClicked()
    {
        string id = Item;
        // Without a free builder, a notification is shown and the section stays open.
        if (!shopController.AcquireBuilder()) {
            GameUI.NotificationsManager.ShowNotification(new UINotification(shopController.MissingBuildersNotificationSettings));
            return;
        }

        SyncAssetCollection syncCollection = SyncAssetCollections.Buildings;
        QuantityBin quantityBin = ObjectsSequenceManager.Instance.BuildingsBin;

        if (!syncCollection.Contains(id))
        {
            Debug.LogError(id + " not found in buildings collection!");
            return;
        }

        // Resources refresh only after a successful pull, but every path past the collection check
        // closes the section.
        if (quantityBin.Pull(id))
        {
            var container = CreateTileContainer(id, syncCollection);
            PlaceToMap(container);
            shopController.UpdateCurrentResources();
        }

        CloseSection();
    }
}
