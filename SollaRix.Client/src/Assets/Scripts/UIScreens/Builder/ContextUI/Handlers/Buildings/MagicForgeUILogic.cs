/*
 * Drives the context panel for a magic forge tile, and picks one of two panels depending on
 * whether the forge's avatar is upgrading a character. In the progress panel, a relay activity
 * keeps the instant-finish price on two labels up to date, computed from the remaining upgrade
 * time. Instant finish and cancelling the upgrade each go through confirmation message boxes, and
 * a shortage of crystals leads to the shop. Every show adds event handlers that Cancel or the
 * box-closing methods remove, so showing the panel again does not stack callbacks. The only state
 * held between calls is the running activity.
 */
using System.Globalization;
using Assets.Scripts.UIControllers;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.TilesRandomizer;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using SollaRix.Client.UI.ContextUI.SubControllers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services.Gems;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings
{
	public sealed class MagicForgeUILogic : ContextUILogic
	{
		/// <summary>
		/// The activity that refreshes the instant-price labels while the progress panel is open.
		/// It is replaced on each progress show and stopped in Cancel.
		/// </summary>
		private IGameLogicActivity _currentActivity;

		public override bool CanHandle(TileComponent tileComponent)
		{
			// Requires a building tile whose type the name parser marks as a forge, and which the
			// edit controller does not report as new, so tiles just placed in edit mode are passed
			// on to other logics.
			var magicForge = tileComponent.TileType == TileType.Building && TileNameParser.IsMagicForge(tileComponent.Type);
			magicForge = magicForge && !EditController.Instance.IsNew(tileComponent);
			return magicForge;
		}

		public override void Handle()
		{
			// Without an avatar, no panel is shown and only an error is logged.
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
			if (avatar == null)
			{
				Debug.LogError("MagicForge avatar not found for " + TileComponent.Id, TileComponent);
				return;
			}

			if (avatar.IsUpgradingCharacter)
			{
				var ui = Controller.MagicForge.ProgressContextUI;
				ui.gameObject.SetActive(true);
				ui.InfoClick += OnInfoClick;
				ui.InstantCompleteProcessClick += OnInstantCompleteProcessClick;
				ui.CancelProgressClick += OnCancelProgressClick;

				// The previous activity is stopped before it is replaced, so two activities never
				// write to the same labels.
				_currentActivity.StopExecution();
				// The two labels are the progress panel's instant button and the confirm box's
				// accept button, so both show the same live price.
				_currentActivity = new RelayActivity<UILabel, UILabel>(ui.InstantCompleteProcessButtonController.Label,
					Controller.MagicForge.ConfirmCrystalsMessageBox.AcceptButtonController.Label)
				{
					Update = UpdateInstantPrice
				};
				_currentActivity.StartExecution();
			}
			else
			{
				var ui = Controller.MagicForge.StallContextUI;
				ui.gameObject.SetActive(true);
				ui.FunctionalClick += MagicForgeUIOnFunctionalClick;
				ui.UpgradeClick += Upgrade;
				ui.InfoClick += OnInfoClick;
			}
		}

		/// <summary>
		/// Opens the cancel-upgrade confirmation only while the forge still has an avatar. Its
		/// three outcomes all end in CloseMessageBox.
		/// </summary>
		private void OnCancelProgressClick()
		{
			var championId = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
			if (championId != null)
			{
				var messageBox = Controller.MagicForge.CancelCharacterUpgradeMessageBox;
				messageBox.Accepted += OnCancelMessageBoxAcceptedClicked;
				messageBox.Closed += OnCancelMessageBoxClosedClicked;
				messageBox.Discard += OnCancelMessageBoxDiscardClicked;

				messageBox.Show();
			}
		}

		private void OnCancelMessageBoxDiscardClicked(UIMessageBoxController messageBox)
		{
			CloseMessageBox(messageBox);
		}

		private void OnCancelMessageBoxClosedClicked(UIMessageBoxController messageBox)
		{
			CloseMessageBox(messageBox);
		}

		private void OnCancelMessageBoxAcceptedClicked(UIMessageBoxController messageBox)
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
			// The state is checked again on accept, because the upgrade may finish while the box
			// is open, and a finished upgrade is not cancelled.
			if (avatar != null && !avatar.IsCharacterUpgradeFinished)
				avatar.CancelChampionUpgrade();

			CloseMessageBox(messageBox);
		}

		/// <summary>
		/// Hides the box and removes all three handlers, so the next time it opens, each handler
		/// runs once.
		/// </summary>
		private void CloseMessageBox(UIMessageBoxController messageBox)
		{
			messageBox.Hide();
			messageBox.Accepted -= OnCancelMessageBoxAcceptedClicked;
			messageBox.Closed -= OnCancelMessageBoxClosedClicked;
			messageBox.Discard -= OnCancelMessageBoxDiscardClicked;
		}

		private void UpdateInstantPrice(UILabel l1, UILabel l2)
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);

			var gems = GemsMath.ConvertToGems(avatar.UpgradeTimeRemains,
				ReferenceDataScenario.Instance.GemsTimePriceLevels);

			// Invariant culture keeps the digits free of locale-specific grouping, and both labels
			// receive the same string.
			l2.text = l1.text = gems.ToString(CultureInfo.InvariantCulture);
		}

		private void OnInstantCompleteProcessClick()
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);

			var gems = GemsMath.ConvertToGems(avatar.UpgradeTimeRemains,
				ReferenceDataScenario.Instance.GemsTimePriceLevels);

			var messageBox = Controller.MagicForge.ConfirmCrystalsMessageBox;
			messageBox.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
			messageBox.Closed += ConfirmCrystalsMessageBoxOnClosed;
			// The price shown when the box opens. While it stays open, the relay activity keeps
			// overwriting this label.
			messageBox.AcceptButtonController.Text = gems.ToString(CultureInfo.InvariantCulture);
			messageBox.Show();
		}

		private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
		{
			uiMessageBoxController.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
			uiMessageBoxController.Closed -= ConfirmCrystalsMessageBoxOnClosed;
			uiMessageBoxController.Hide();
		}

		private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);

			// The price is computed again at accept time, so the charge matches the remaining time
			// at that moment and not the time when the box opened.
			var gems = GemsMath.ConvertToGems(avatar.UpgradeTimeRemains,
				ReferenceDataScenario.Instance.GemsTimePriceLevels);

			var player = PlayerIdentityScenario.Instance.Player;
			// For example, with 30 crystals and a price of 45, the missing-crystals box opens with
			// %QUANTITY set to 15.
			if (player.Crystals >= gems)
			{
				// The crystals are taken locally, as the tavern's instant finish does; the server
				// charges them for the finish.
				player.Crystals -= gems;
				PlayerIdentityScenario.Instance.UpdatePlayerBill();
				avatar.FinishChampionUpgradeInstantly();
				Controller.ChampionTrainingProgressManager.HideProgress(avatar);
				// Cancel tears down both panels and stops the price activity. The stall panel is
				// then rebuilt by hand, with its upgrade button enabled only while at least one
				// builder is free.
				Cancel();

				var ui = Controller.MagicForge.StallContextUI;
				ui.gameObject.SetActive(true);
				ui.FunctionalClick += MagicForgeUIOnFunctionalClick;
				ui.UpgradeClick += Upgrade;
				ui.UpgradeButtonController.Enabled = BuildersManager.Instance.FreeBuildersCount > 0;
			}
			else
			{
				var messageBox = Controller.MagicForge.MissingCrystalsMessageBox;
				messageBox.Accepted += MissingCrystalsMessageBoxOnAccepted;
				messageBox.Closed += MissingCrystalsMessageBoxOnClosed;
				messageBox.SetMessageMaskValue("%QUANTITY", gems - player.Crystals);
				messageBox.Show();
			}

			// In both branches the confirm box is hidden and its handlers are removed. The
			// missing-crystals box, if it was opened, stays open.
			ConfirmCrystalsMessageBoxOnClosed(uiMessageBoxController);
		}

		private void MissingCrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController)
		{
			uiMessageBoxController.Accepted -= MissingCrystalsMessageBoxOnAccepted;
			uiMessageBoxController.Closed -= MissingCrystalsMessageBoxOnClosed;
			uiMessageBoxController.Hide();
		}

		private void MissingCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController)
		{
			// Sends the player to the shop's treasure section, then closes the box and removes its
			// handlers.
			Controller.Shop.OpenTreasureSection(false);
			MissingCrystalsMessageBoxOnClosed(uiMessageBoxController);
		}

		/// <summary>
		/// Both panels are hidden and unhooked whichever one Handle showed, since the controller
		/// calls Cancel without saying which mode was active.
		/// </summary>
		public override void Cancel()
		{
			var ui = Controller.MagicForge.StallContextUI;
			ui.gameObject.SetActive(false);
			ui.FunctionalClick -= MagicForgeUIOnFunctionalClick;
			ui.UpgradeClick -= Upgrade;
			ui.InfoClick -= OnInfoClick;

			var progressUi = Controller.MagicForge.ProgressContextUI;
			progressUi.gameObject.SetActive(false);
			progressUi.InfoClick -= ProgressUIOnProgressInfoClick;
			progressUi.InfoClick -= OnInfoClick;
			progressUi.InstantCompleteProcessClick -= OnInstantCompleteProcessClick;
			progressUi.CancelProgressClick -= OnCancelProgressClick;

			if (_currentActivity != null)
				_currentActivity.StopExecution();
		}

		/// <summary>
		/// Opens the forge main window on the progress view for this tile's avatar, and logs
		/// instead when no avatar exists.
		/// </summary>
		private void ProgressUIOnProgressInfoClick()
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
			if (avatar == null)
			{
				Debug.LogError("MagicForge avatar not found for " + TileComponent.Id, TileComponent);
				return;
			}

			Controller.MagicForge.MainWindow.ShowProgress(avatar);
		}

		/// <summary>
		/// Opens the forge main window on the stall view for this tile's avatar, and logs when no
		/// avatar exists.
		/// </summary>
		private void MagicForgeUIOnFunctionalClick()
		{
			var avatar = MagicForgesManager.Instance.GetAvatar(TileComponent.Id);
			if (avatar == null)
			{
				Debug.LogError("MagicForge avatar not found for " + TileComponent.Id, TileComponent);
				return;
			}

			Controller.MagicForge.MainWindow.ShowStall(avatar);
		}

		private void OnInfoClick()
		{
			InfoWindow.ShowInfo(TileComponent);
		}
	}
}
