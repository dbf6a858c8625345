/*
 * Drives the button that starts a PvP opponent search and the chain of dialogs it can open. If the
 * player's shield is still running, it asks whether to give up the shield. Otherwise it charges
 * the gold price for the current town hall level. If gold falls short, it offers to pay the
 * shortfall in crystals, and if crystals also fall short, it offers to open the shop's treasure
 * section. Each dialog gets its Accepted and Closed handlers attached just before Show, and its
 * own close handler detaches them, so the shared message boxes do not pile up subscriptions across
 * clicks.
 */
#region Using Directives

using Assets.Scripts.UIControllers;
using SollaRix.Client.Network.Scenarios;
using System;
using System.Globalization;
using SollaRix.Services.Gems;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Enums;
using UnityEngine;

#endregion

public class AttackPvpCastleButtonController : MonoBehaviour
{
#pragma warning disable 108,114

    #region Fields

    [SerializeField]
    public UIMessageBoxController DiscardShieldMessageBox;

    [SerializeField]
    public UIMaskedMessageBoxController ResourceMissingMessageBox;

    [SerializeField]
    public UIMessageBoxController BuyMissingResourcesMessageBox;

    #endregion

#pragma warning restore 108,114

    #region Unity Events

    /// <summary>
    /// Runs the discard-shield close handler when the component is disabled, so handlers attached
    /// in OnClick are removed and the box is hidden.
    /// </summary>
    public void OnDisable()
    {
        if (DiscardShieldMessageBox != null)
        {
            MessageBoxOnClosed(DiscardShieldMessageBox);
        }
        else
        {
            Debug.LogError("DiscardShieldMessageBox reference missing", this);
        }
    }

    #endregion

    #region Event Handlers

    public void OnClick()
    {
        var player = PlayerIdentityScenario.Instance.Player;

        // The shield check comes first, so no gold is looked at or spent while a shield is active.
        if (player.ShieldRemains > TimeSpan.Zero)
        {
            var messageBox = DiscardShieldMessageBox;

            messageBox.Accepted += MessageBoxOnAccepted;
            messageBox.Closed += MessageBoxOnClosed;
            messageBox.Show();
            return;
        }

        var level = BuildingProcessScenario.Instance.TownHallLevel;
        // The opponent lookup price depends only on the town hall level.
        var goldRequired = ReferenceDataScenario.Instance.GetOpponentLookupPrice(level);
        var gold = BuildingProcessScenario.Instance.GetResourceAmount(ResourceTypes.Gold);
        // For example, with a price of 500 and 800 gold, 500 gold is deducted and the search
        // screen opens.
        if (gold >= goldRequired)
        {
            BuildingProcessScenario.Instance.DiscardResources(ResourceTypes.Gold, goldRequired);
            MapDownloadScreen.ShowScreenPvp(false);
            return;
        }

        if (ResourceMissingMessageBox == null)
        {
            Debug.LogError("ResourceMissingMessageBox reference missing", this);
            return;
        }

        // This is the shortfall. For example, a price of 500 with 300 gold gives 200, which fills
        // the %QUANTITY mask and is converted to a gem price using the reference price levels.
        long gold2 = goldRequired - gold;
        var crystals = GemsResourcesMath.ConvertResourcesToGems(gold2, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

        var messageBox2 = ResourceMissingMessageBox;

        messageBox2.SetMessageMaskValue("%QUANTITY", gold2);
        // Invariant culture keeps the crystal count on the accept button in the same number format
        // on every device locale.
        messageBox2.AcceptButtonController.Text = crystals.ToString(CultureInfo.InvariantCulture);
        messageBox2.Accepted += ResourceMissingMessageBoxOnAccepted;
        messageBox2.Closed += ResourceMissingMessageBoxOnClosed;
        messageBox2.Show();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Works out the shortfall again when the player accepts, this time from player.Gold instead of
    /// the value used in OnClick. If the player has enough crystals, gold is set to zero, the
    /// crystal cost is subtracted and the search screen opens. If not, the buy-resources dialog is
    /// shown.
    /// </summary>
    private void ResourceMissingMessageBoxOnAccepted(UIMessageBoxController messageBox)
    {
        var player = PlayerIdentityScenario.Instance.Player;
        var level = BuildingProcessScenario.Instance.TownHallLevel;
        var goldRequired = ReferenceDataScenario.Instance.GetOpponentLookupPrice(level);
        long gold = goldRequired - player.Gold;
        var crystals = GemsResourcesMath.ConvertResourcesToGems(gold, ReferenceDataScenario.Instance.GemsResourcesPriceLevels);

        if (player.Crystals >= crystals)
        {
            player.Gold = 0;
            player.Crystals -= (int) crystals;
            MapDownloadScreen.ShowScreenPvp(true);
        }
        else
        {
            BuyMissingResourcesMessageBox.Accepted += BuyMissingResourcesMessageBoxOnAccepted;
            BuyMissingResourcesMessageBox.Closed += BuyMissingResourcesMessageBoxOnClosed;
            BuyMissingResourcesMessageBox.Show();
        }
        // Detaches this dialog's handlers and hides it in both branches, because accepting does
        // not go through the Closed path.
        ResourceMissingMessageBoxOnClosed(messageBox);
    }

    /// <summary>
    /// Detaching both handlers here stops the next OnClick from adding a second copy of each
    /// handler.
    /// </summary>
    private void ResourceMissingMessageBoxOnClosed(UIMessageBoxController messageBox)
    {
        messageBox.Accepted -= ResourceMissingMessageBoxOnAccepted;
        messageBox.Closed -= ResourceMissingMessageBoxOnClosed;
        messageBox.Hide();
    }

    /// <summary>
    /// Turns the battle map off before opening the shop's treasure section, then closes this
    /// dialog.
    /// </summary>
    private void BuyMissingResourcesMessageBoxOnAccepted(UIMessageBoxController messageBox)
    {
        SollaRix.Client.UI.GameUI.MapController.SetBattleMapActive(false);
        ShopController.OpenTreasureSection(false);
        BuyMissingResourcesMessageBoxOnClosed(messageBox);
    }

    /// <summary>
    /// Works on the serialized field instead of the parameter, so it always acts on the
    /// buy-resources box.
    /// </summary>
    private void BuyMissingResourcesMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
    {
        BuyMissingResourcesMessageBox.Accepted -= BuyMissingResourcesMessageBoxOnAccepted;
        BuyMissingResourcesMessageBox.Closed -= BuyMissingResourcesMessageBoxOnClosed;
        BuyMissingResourcesMessageBox.Hide();
    }

    /// <summary>
    /// Setting the shield to zero ends the protection before the search screen opens.
    /// </summary>
    private void MessageBoxOnAccepted(UIMessageBoxController messageBox)
    {
        var player = PlayerIdentityScenario.Instance.Player;
        player.ShieldRemains = TimeSpan.Zero;
        MapDownloadScreen.ShowScreenPvp(false);
        MessageBoxOnClosed(messageBox);
    }

    /// <summary>
    /// Shared by the accept path and OnDisable, so the discard-shield box is always left hidden
    /// with no handlers attached.
    /// </summary>
    private void MessageBoxOnClosed(UIMessageBoxController messageBox)
    {
        messageBox.Accepted -= MessageBoxOnAccepted;
        messageBox.Closed -= MessageBoxOnClosed;
        messageBox.Hide();
    }

    #endregion
}
