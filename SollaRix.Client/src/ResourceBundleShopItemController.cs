/*
 * Offers a share of one resource's total storage capacity in exchange for crystals. ItemAmount is
 * a percentage of capacity, and GemsResourcesMath sets the gem price. UpdateData shows the price
 * and enables the item only while the bundle fits; clicking asks for confirmation, and acceptance
 * spends crystals and sends the purchase.
 */
using System;
using System.Globalization;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;

public class ResourceBundleShopItemController : ShopItemController {

	protected override void UpdateData() {
		// Item must be a ResourceTypes name such as Gold, because Enum.Parse throws otherwise.
		var resourceType = (ResourceTypes)Enum.Parse(typeof (ResourceTypes), Item);

		var percentage = ItemAmount/100f;
		var buildingProcessScenario = BuildingProcessScenario.Instance;
		var capacity = buildingProcessScenario.GetTotalCapacity(resourceType);
		var currentResourceAmount = buildingProcessScenario.GetResourceAmount(resourceType);

		// The cast truncates: a capacity of 999 at ItemAmount 10 gives 99.9, so 99 units are
		// offered.
		var resourceAmount = (long) (capacity*percentage);
		long gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                       ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		// Active only if the bundle fits under capacity. With capacity 10000 and a 10% bundle of
		// 1000, the item stays active while the player holds 9000 or less.
		IsActive = currentResourceAmount <= capacity - resourceAmount;

		PriceLabel.text = gems.ToString(CultureInfo.InvariantCulture);
	}

	protected override void OnItemClicked() {
		var resourceType = (ResourceTypes)Enum.Parse(typeof(ResourceTypes), Item);
		string resourceValue = resourceType.ToString();

		var percentage = ItemAmount/100f;
		var buildManagerScenario = BuildingProcessScenario.Instance;
		var capacity = buildManagerScenario.GetTotalCapacity(resourceType);

		var resourceAmount = (long) (capacity*percentage);
		var gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                         ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		shopController.ShowConfirmCrystalsMessageBox(resourceValue, string.Format("{0} {1}", resourceAmount, resourceValue),
		                                                    gems.ToString(CultureInfo.InvariantCulture),
														OnAccept);
	}

	/// <summary>
	/// Amount and price are recomputed here from current values rather than carried over from the
	/// click.
	/// </summary>
	private void OnAccept() {
		var resourceType = (ResourceTypes)Enum.Parse(typeof(ResourceTypes), Item);

		var percentage = ItemAmount/100f;
		var buildManagerScenario = BuildingProcessScenario.Instance;
		var capacity = buildManagerScenario.GetTotalCapacity(resourceType);

		var resourceAmount = (long) (capacity*percentage);
		var gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                         ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		var player = PlayerIdentityScenario.Instance.Player;
		// With enough crystals, the resource is added and crystals are deducted locally, the
		// purchase is sent with the share as a fraction, and the section closes. Otherwise the
		// shortfall is shown: a price of 150 with 100 held shows 50.
		if(player.Crystals >= gems) {
			BuildingProcessScenario.Instance.DispenceResources(resourceType, (int) resourceAmount);

			PlayerIdentityScenario.Instance.Player.Crystals -= (int) gems;
			GameUI.PlayerCastle.ShowPlayerData();

			NetworkLogic.Instance.Resources.PurchaseResources(resourceType, percentage, (int) gems);

			CloseSection();
		}
		else {
			shopController.ShowMissingCrystalsMessageBox((gems - player.Crystals).ToString(CultureInfo.InvariantCulture));
		}
	}
}
