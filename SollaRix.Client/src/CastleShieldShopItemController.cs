/*
 * Shows one shield offer in the shop, either as buyable or as a running cooldown. UpdateData looks
 * up the shield entry by id and picks the state from the player's remaining cooldown. While
 * cooling down, Unity's per-frame Update refreshes the countdown until it reaches zero. A click
 * opens a crystal confirmation box with OnAccept as its callback. OnAccept buys the shield through
 * ShieldManager, closes the section and sends a crystal-spend event, or shows how many crystals
 * are missing.
 */
using System;
using System.Globalization;
using SollaRix.Client.Mechanics.Shield;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.Extensions;
using SollaRix.Client.Analytics;
using System.Collections.Generic;
using SollaRix.UIScreens.Builder.Notifications;
using SollaRix.Client.UI;
using UnityEngine;

/// <summary>
/// Shield entry; ItemAmount holds the shield id, not a count.
/// </summary>
public class CastleShieldShopItemController : ShopItemController
{
    protected override void UpdateData()
    {
        int id = ItemAmount;
        var shieldEntry = ReferenceDataScenario.Instance.GetShieldEntry(id);
        // A missing entry returns before IsActive or enabled is set, so the previous state and
        // labels are left as they were.
        if (shieldEntry == null) {
            Debug.LogError("Shield entry not found for id " + id, this);
            return;
        }

        var player = PlayerIdentityScenario.Instance.Player;
        var shieldCooldown = TimeSpan.Zero;
        var cooldownItem = player.ShieldCooldownRemainsList.GetCooldownItem(id);
        if (cooldownItem != null) {
            shieldCooldown = cooldownItem.CooldownTimeSpan;
        }

        // A missing cooldown item counts as a zero cooldown, so the shield can be bought.
        IsActive = shieldCooldown <= TimeSpan.Zero;

        if (IsActive)
        {
            PriceLabel.text = shieldEntry.PriceInGems.ToString(CultureInfo.InvariantCulture);
            PriceLabel.color = player.Crystals < shieldEntry.PriceInGems ? shopController.ItemUnavailableColor : shopController.ItemAvailableColor;
            BuildTimeLabel.text = shieldEntry.DurationSpan.ToUIString();
            AmountLabel.text = shieldEntry.CooldownSpan.ToUIString();

            ShowPrices();

            // Update runs only while cooling down; when the cooldown ends, it calls UpdateData,
            // which disables it again.
            enabled = false;
        }
        else
        {
            // The four labels are filled the same way as in the buyable branch; only the cooldown
            // display and ShowUpgradeTownHall differ.
            PriceLabel.text = shieldEntry.PriceInGems.ToString(CultureInfo.InvariantCulture);
            PriceLabel.color = player.Crystals < shieldEntry.PriceInGems ? shopController.ItemUnavailableColor : shopController.ItemAvailableColor;
            BuildTimeLabel.text = shieldEntry.DurationSpan.ToUIString();
            AmountLabel.text = shieldEntry.CooldownSpan.ToUIString();

            // Shows the remaining time once here; Update then keeps it current every frame.
            SetShieldCooldown(shieldCooldown);
            ShowUpgradeTownHall();

            enabled = true;
        }
    }

    void Update()
    {
        // The cooldown list is read afresh every frame rather than cached, so the countdown
        // follows the player's current data.
        int id = ItemAmount;
        var player = PlayerIdentityScenario.Instance.Player;
        var shieldCooldown = TimeSpan.Zero;
        var cooldownItem = player.ShieldCooldownRemainsList.GetCooldownItem(id);
        if (cooldownItem != null) {
            shieldCooldown = cooldownItem.CooldownTimeSpan;
        }

        if (shieldCooldown <= TimeSpan.Zero)
        {
            UpdateData();
        }
        else
        {
            SetShieldCooldown(shieldCooldown);
        }
    }

    protected override void OnItemClicked()
    {
        var shieldEntry = ReferenceDataScenario.Instance.GetShieldEntry(ItemAmount);
        if (shieldEntry == null)
        {
            Debug.LogError("Shield entry not found for id " + ItemAmount, this);
            return;
        }

        // Item is used as the shield's display name, and the same string is passed as the first
        // two arguments.
        var title = Item + " shield";

        shopController.ShowConfirmCrystalsMessageBox(title, title, shieldEntry.PriceInGems.ToString(CultureInfo.InvariantCulture), OnAccept);
    }

    private void OnAccept()
    {
        // The entry is looked up again by id at confirm time rather than kept from the click.
        var shieldEntry = ReferenceDataScenario.Instance.GetShieldEntry(ItemAmount);
        if (shieldEntry == null)
        {
            Debug.LogError("Shield entry not found for id " + ItemAmount, this);
            return;
        }

        var player = PlayerIdentityScenario.Instance.Player;
        // Crystals are checked again at confirm time, since the balance may change while the
        // dialog is open. For example, price 50 with 30 held shows 20 missing.
        if (player.Crystals >= shieldEntry.PriceInGems)
        {
            ShieldManager.Instance.PurchaseShield(shieldEntry);
            CloseSection();

			// Cost is sent as a whole number, along with the player's level and the town hall
			// level.
			StatisticsArgValue.SendEvent(Statistics.Instance, StatisticsEvents.Crystals_spend, new Dictionary<string, string>() { {"Item", shieldEntry.Title}, {"Cost", shieldEntry.PriceInGems.ToString("F0") }, {"Amount", "1" }, {"Player_Level",  player.CurrentLevel.ToString() },{"TH_Level", BuildingProcessScenario.Instance.TownHallLevel.ToString()} });
        }
        else
        {
            // This branch runs only when Crystals is below the price, so the shortfall shown is
            // always positive.
            shopController.ShowMissingCrystalsMessageBox((shieldEntry.PriceInGems - player.Crystals).ToString(CultureInfo.InvariantCulture));
        }
    }
}
