/*
 * Sells the amount needed to fill one resource to total capacity, priced in crystals through
 * GemsResourcesMath. The item is enabled only while storage is below capacity, and clicking asks
 * for confirmation. Acceptance recomputes the amount, spends crystals, sends the purchase with a
 * full-fill fraction and reports the spend to analytics.
 */
using System;
using System.Globalization;
using SollaRix.Client.Analytics;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;

public class ResourceFillShopItemController : ShopItemController {

	protected override void UpdateData() {
		var resourceType = (ResourceTypes)Enum.Parse(typeof(ResourceTypes), Item);

		var buildingProcessScenario = BuildingProcessScenario.Instance;
		var capacity = buildingProcessScenario.GetTotalCapacity(resourceType);
		var currentResourceAmount = buildingProcessScenario.GetResourceAmount(resourceType);

		// This is the missing amount: capacity 5000 with 3200 held gives 1800 units, which
		// GemsResourcesMath converts into the shown price.
		var resourceAmount = (long) (capacity - currentResourceAmount);
		var gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                         ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		// A full store leaves nothing to sell, so the item is disabled.
		IsActive = resourceAmount > 0;

		PriceLabel.text = gems.ToString(CultureInfo.InvariantCulture);
	}

	protected override void OnItemClicked() {
		var resourceType = (ResourceTypes)Enum.Parse(typeof(ResourceTypes), Item);
		string resourceValue = resourceType.ToString();

		var buildManagerScenario = BuildingProcessScenario.Instance;
		var capacity = buildManagerScenario.GetTotalCapacity(resourceType);
		var currentResourceAmount = buildManagerScenario.GetResourceAmount(resourceType);

		var resourceAmount = (long) (capacity - currentResourceAmount);

		var gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                         ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		shopController.ShowConfirmCrystalsMessageBox(resourceValue, string.Format("{0} {1}", resourceAmount, resourceValue),
		                                                    gems.ToString(CultureInfo.InvariantCulture),
		                                                      OnAccept
		                                                    );
	}


	/// <summary>
	/// The fill amount is recomputed at acceptance, so it matches storage at that moment rather
	/// than when the dialog opened.
	/// </summary>
	private void OnAccept() {
		var resourceType = (ResourceTypes)Enum.Parse(typeof(ResourceTypes), Item);

		var buildManagerScenario = BuildingProcessScenario.Instance;
		var capacity = buildManagerScenario.GetTotalCapacity(resourceType);
		var currentResourceAmount = buildManagerScenario.GetResourceAmount(resourceType);

		var resourceAmount = (long) (capacity - currentResourceAmount);

		var gems = GemsResourcesMath.ConvertResourcesToGems(resourceAmount,
		                                                         ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

		var player = PlayerIdentityScenario.Instance.Player;
		if(player.Crystals >= gems) {
			BuildingProcessScenario.Instance.DispenceResources(resourceType, (int) resourceAmount);

			PlayerIdentityScenario.Instance.Player.Crystals -= (int) gems;
			GameUI.PlayerCastle.ShowPlayerData();

			// 1f marks the purchase as a full fill, in the same fraction form the bundle item
			// sends.
			NetworkLogic.Instance.Resources.PurchaseResources(resourceType, 1f, (int) gems);

			CloseSection();

			// The spend event, recording item, cost, amount, player level and town hall level, is
			// sent after the local change and the network request.
			StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Crystals_spend, new System.Collections.Generic.Dictionary<string, string>
			{ 
				{ "Item", StatisticsArgValue.ToResourceFillEventValue(resourceType) },
				{ "Cost", gems.ToString() },
				{ "Amount", resourceAmount.ToString("F0") },
				{ "Player_Level", player.CurrentLevel.ToString() },
				{ "TH_Level", BuildingProcessScenario.Instance.TownHallLevel.ToString() }
			});
		}
		else {
			// Without enough crystals, the difference goes to the shortfall dialog, which can open
			// the crystal section.
			shopController.ShowMissingCrystalsMessageBox((gems - player.Crystals).ToString(CultureInfo.InvariantCulture));
		}
	}
}
