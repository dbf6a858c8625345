/*
 * Sells traps from the traps bin. UpdateData uses the shared simple-item display. Clicking
 * reserves a builder from the shop tally, pulls the trap from the bin, places it and recomputes
 * the shop totals.
 */
using System.Linq;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.Mechanics.Bins.Quantity;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.UIScreens.Builder.Notifications;
using UnityEngine;

public class TrapShopItemController : ShopItemController {

	protected override void UpdateData() {
		InitializeSimpleItem(ObjectsSequenceManager.Instance.TrapsBin);
	}

	protected override void OnItemClicked() {
		var id = Item;

		// The builder is reserved first; without one, a notification is shown and nothing is
		// pulled.
		if(!shopController.AcquireBuilder()) {
			GameUI.NotificationsManager.ShowNotification(new UINotification(shopController.MissingBuildersNotificationSettings));
			return;
		}

		var synchronizedFactory = SyncAssetCollections.Traps;
		var tilesBin = ObjectsSequenceManager.Instance.TrapsBin;

		if(!synchronizedFactory.Contains(id)) {
			Debug.LogError(id + " not found in traps collection!");
			return;
		}

		// Placement happens only if the bin yields the trap, but the section closes either way.
		if(tilesBin.Pull(id)) {
			var tileComponent = CreateTileContainer(id, synchronizedFactory);
			PlaceToMap(tileComponent);
			shopController.UpdateCurrentResources();
		}

		CloseSection();
	}
}
