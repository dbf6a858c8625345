/*
 * Shows and places buildings drawn from the tiles bin. UpdateData displays used versus total count
 * and then does one of three things: prices the next building, coloured by affordability; points
 * to the town hall level that unlocks more; or marks the item expired. Clicking pulls a container
 * from the bin, builds its tile and places it on the map, then has the shop recompute pending
 * totals.
 */
using System;
using System.Linq;
using System.Globalization;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Bins.Tiles;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.UIScreens.Builder.Notifications;
using UnityEngine;

public class TileShopItemController : ShopItemController {

	protected override void UpdateData() {
		var tilesBin = ObjectsSequenceManager.Instance.TilesBin;
		var id = Item;

		int freeCount = tilesBin.FreeCountOf(id);
		int totalCount = tilesBin.TotalCountOf(id);
		int currentCount = totalCount - freeCount;

		// An id absent from the bin counts as 0/0 and is inactive.
		if(tilesBin.Contains(id)) {
			totalCount = tilesBin.TotalCountOf(id);
			freeCount = tilesBin.FreeCountOf(id);
			currentCount = totalCount - freeCount;
		}
		else {
			totalCount = 0;
			freeCount = 0;
			currentCount = 0;
		}

		// For example, a total of 4 with 1 free reads "3/4", and the item stays active.
		Amount = string.Format("{0}/{1}", currentCount, totalCount);

		IsActive = freeCount > 0;

		if(IsActive) {
			ShowPrices();

			var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(Item);
			if(catalogItem != null) {
				var fitToPrice = IsEnoughResourcesToBuild(catalogItem, PlayerIdentityScenario.Instance.Player);

				Price = catalogItem.BuildPrice.ToString(CultureInfo.InvariantCulture);
				BuildTime = catalogItem.BuildTime.ToUIString();

				PriceLabel.color = fitToPrice
				                   ? shopController.ItemAvailableColor
				                   : shopController.ItemUnavailableColor;
			}
			else {
				// Placeholder values flag a missing catalog entry on screen, alongside the logged
				// error.
				Price = "-1";
				BuildTime = -1 + "s";
				Debug.LogError("Catalog item not found for " + Item, this);
			}
		}
		else {
			// A positive level means a higher town hall unlocks more of this item; otherwise
			// nothing more can be built.
			var nextTownHallLevel = tilesBin.NextTownHallLevel(Item);

			if(nextTownHallLevel > 0) {
				SetTownHallLevel(nextTownHallLevel);
				ShowUpgradeTownHall();
			}
			else {
				ShowExpired();
			}
		}
	}

	protected override void OnItemClicked() {
		// Shows a notification and stops when BuildersManager reports no free builder.
		if(BuildersManager.Instance.FreeBuildersCount < 1) {
			GameUI.NotificationsManager.ShowNotification(new UINotification(shopController.MissingBuildersNotificationSettings));
			return;
		}

		var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(Item);
		var tilesBin = ObjectsSequenceManager.Instance.TilesBin;

		string container;
		// Pull reports the container name, which must exist in the synchronized tiles collection
		// before a tile can be created.
		tilesBin.Pull(Item, out container);
		var synchronizedFactory = SyncAssetCollections.Tiles;

		if(!synchronizedFactory.Contains(container)) {
			Debug.LogError(container + " not found in tiles collections! " + catalogItem.Title);
			return;
		}
		TileComponent tileComponent = CreateTileContainer(container, synchronizedFactory);

		PlaceToMap(tileComponent);

		// Totals are recomputed after placement so the labels include the new building's cost.
		shopController.UpdateCurrentResources();

		CloseSection();
	}
}
