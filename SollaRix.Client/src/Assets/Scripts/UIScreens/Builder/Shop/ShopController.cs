/*
 * Drives the builder shop window: it opens one of four sections through the tab activator, tracks
 * how many builders are still free for new placements, and prices everything placed but not yet
 * committed. Shop items call back into it to reserve a builder, recompute totals, and show the
 * crystal confirmation or shortfall dialogs. The free-builder tally is reset from BuildersManager
 * on map load, on builder updates and when editing ends, and it moves by one as items are placed
 * or removed. Enabling the window reverts pending placements that have issues or conflicts and
 * blocks map touch input until the window is disabled.
 */
using System;
using System.Linq;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIControllers.CustomToggleControllers;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Controllers.Edit.Tracing;
using SollaRix.Client.Extensions;
using SollaRix.Client.GameMap;
using SollaRix.Client.Mechanics.Buildings.Builders;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Client.UIInput;
using SollaRix.Client.UIScreens.Builder;
using SollaRix.Services.Enums;
using SollaRix.Services.Gems;
using SollaRix.UIScreens.Builder.Notifications;
using UnityEngine;


namespace Assets.Scripts.UIScreens.Builder.Shop {
	public sealed class ShopController : MonoBehaviour {
		public GameObject uiObject;
		public TileUIController TileUIController;

		public ShopSection CrystalSection;
		public ShopSection EconomySection;
		public ShopSection DefenceSection;
		public ShopSection ShieldSection;

		public TabActivator SectionActivator;

		public UIMaskedMessageBoxController BuyMissingCrystalsMessageBox;
		public UIMaskedMessageBoxController ConfirmCrystalsMessageBox;

		public UILabel GoldLabel;
		public UILabel ManaLabel;
		public UILabel CrystalsLabel;

		/// <summary>
		/// Price label tints used by the item controllers: the available colour when the player can
		/// afford the build, the unavailable colour otherwise.
		/// </summary>
		public Color ItemAvailableColor = Color.white;
		public Color ItemUnavailableColor = Color.red;

		public UINotificationSettings MissingBuildersNotificationSettings;

		/// <summary>
		/// Builders still free for new shop placements in the current edit session. AcquireBuilder
		/// takes one, removal and FreeBuilder give one back, and BuildersManager's count resets it.
		/// </summary>
		private int _currentFreeBuildersCount;

		/// <summary>
		/// Build prices of pending new objects, summed separately by price resource.
		/// UpdateCurrentResources sets them and they are zeroed when editing ends.
		/// </summary>
		private long _currentGold;
		private long _currentMana;
		private long _currentCrystals;

		/// <summary>
		/// Callback for the open crystal confirmation dialog. It is set when the dialog is shown
		/// and cleared by the dialog's close handler.
		/// </summary>
		private Action onConfirmCrystalsMessageBoxAccepted; 

		/// <summary>
		/// Raised when BuildingsManager reports updated data while the shop is enabled, so items
		/// can refresh.
		/// </summary>
		public event Action onRequireUpdate;

		private void Awake() {
			Initialize();
		}

		/// <summary>
		/// Raised at the end of each UpdateCurrentResources call, after the labels and the crystal
		/// shortfall display are updated.
		/// </summary>
		public event Action OnUpdateCurrentResources;


		public void OpenTreasureSection(bool centerOnFirstItem = false) {
			OpenSection(CrystalSection, centerOnFirstItem);
		}

		public void OpenEconomySection(bool centerOnFirstItem = false) {
			OpenSection(EconomySection, centerOnFirstItem);
		}

		public void OpenDefenceSection(bool centerOnFirstItem = false) {
			OpenSection(DefenceSection, centerOnFirstItem);
		}

		public void OpenShieldsSection(bool centerOnFirstItem = false) {
			OpenSection(ShieldSection, centerOnFirstItem);
		}


		/// <summary>
		/// Runs Initialize first, so sections and subscriptions exist even if Awake has not run
		/// yet. It then shows the window and switches the tab to the given section.
		/// </summary>
		private void OpenSection(ShopSection section, bool centerOnFirstItem) {
			Initialize();
			uiObject.SetActive(true);
			SectionActivator.Activate(section.gameObject);
		}

		private bool _initialized;

		/// <summary>
		/// Once setup has completed, the _initialized flag makes repeat calls from Awake and
		/// OpenSection return early.
		/// </summary>
		private void Initialize() {
			if(_initialized)
				return;

			var sections = new[]{
				CrystalSection,
				EconomySection,
				DefenceSection,
				ShieldSection
			};

			foreach(var section in sections) {
				InitializeSection(section);
			}

			TileUIController.RemoveButtonController.Click += RemoveButtonControllerOnClick;

			// In developer mode setup stops here, before the map, builder and edit subscriptions.
			if(CityBuilderController.Instance.DeveloperModeEnabled)
				return;

			// Seeds the free-builder tally now, then keeps it in step each time PlayerMapLoadBegin
			// fires or BuildersManager reports an update.
			OnPlayerMapLoadComplete();
			CityBuilderController.Instance.PlayerMapLoadBegin += OnPlayerMapLoadComplete;
			BuildersManager.Instance.BuildersUpdate += OnBuildersUpdate;


			EditController.Instance.Deactivated += EditOnDeactivated;
			EditController.Instance.FreeBuilder += OnFreeBuilder;

			_initialized = true;
		}

		/// <summary>
		/// A missing section is logged against this component and skipped, so the other sections
		/// still initialize.
		/// </summary>
		private void InitializeSection(ShopSection section) {
			if(section == null) {
				Debug.LogError("Section is not specifed", this);
				return;
			}

			section.Initialize(this);
			// Closing any section hides the whole shop window.
			section.onClose = OnSectionClose;
		}

		private void OnCloseClick(UIButtonController uiButtonController) {
			uiObject.SetActive(false);
		}

		private void OnSectionClose(ShopSection shopSection) {
			uiObject.SetActive(false);
		}

		/// <summary>
		/// Removing a placed object frees its builder, so totals are recomputed and the tally rises
		/// by one, but never above BuildersManager's free count. For example, if the manager
		/// reports 3, a tally of 2 becomes 3 and a tally of 3 stays 3.
		/// </summary>
		private void RemoveButtonControllerOnClick(UIButtonController uiButtonController) {
			UpdateCurrentResources();

			if(_currentFreeBuildersCount >= BuildersManager.Instance.FreeBuildersCount)
				return;

			_currentFreeBuildersCount++;
		}

		/// <summary>
		/// When editing ends, the pending totals are cleared and the tally returns to the manager's
		/// count. The castle display is then refreshed with a zero crystal requirement.
		/// </summary>
		private void EditOnDeactivated(EditController editController, bool b) {
			_currentGold = 0;
			_currentMana = 0;
			_currentCrystals = 0;

			_currentFreeBuildersCount = BuildersManager.Instance.FreeBuildersCount;

			GameUI.PlayerCastle.ShowPlayerData();
			GameUI.PlayerCastle.ShowCrystalsRequired(_currentCrystals);
		}

		private void OnPlayerMapLoadComplete() {
			_currentFreeBuildersCount = BuildersManager.Instance.FreeBuildersCount;
		}

		private void OnBuildersUpdate() {
			_currentFreeBuildersCount = BuildersManager.Instance.FreeBuildersCount;
		}

		/// <summary>
		/// A builder released during editing goes back into the tally before totals are recomputed.
		/// </summary>
		private void OnFreeBuilder() {
			_currentFreeBuildersCount++;
			UpdateCurrentResources();
		}


		/// <summary>
		/// Map touch input is off, and the data-update relay is attached, for as long as the shop
		/// stays enabled.
		/// </summary>
		private void OnEnable() {
			TouchController.Instance.enabled = false;
			BuildingsManager.Instance.DataUpdated += InstanceOnLoadDataComplete;

			var editController = EditController.Instance;
			// ToArray takes a snapshot, so the loop is unaffected if RevertAction alters
			// EditActions.
			var enumerator = editController.EditActions.ToArray();
			foreach(var editAction in enumerator) {
				if(editAction is NewObject) {
					// Pending new objects with issues or conflicts are reverted, and unless their
					// catalog item builds instantly, the builder they held returns to the tally.
					// If no catalog item is found, the action is still reverted but no builder is
					// returned.
					if(editController.HaveIssues(editAction.TileComponent) || editController.HaveConflicts(editAction.TileComponent)){
						var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(editAction.TileComponent.CatalogId);
						if(catalogItem == null) {
							Debug.LogError(string.Format("CatalogItem not found for building with catalog id {0}", editAction.TileComponent.CatalogId));
						}
						else if(!catalogItem.IsInstantConstruction()) {
							_currentFreeBuildersCount++;
						}
							
						editController.RevertAction(editAction);
					}
				}
			}

			// Clicking the window background hides the shop, the same as the close path.
			GameUI.Instance.EnableWindowBackground(() => OnCloseClick(null));
		}

		private void OnDisable() {

			BuildingsManager.Instance.DataUpdated -= InstanceOnLoadDataComplete;

			// Touch input returns two frames later through a GameLogic coroutine, and only when
			// the GameLogic instance and its object exist.
			if(GameLogic.Instance != null && GameLogic.Instance.gameObject != null) {
				GameLogic.Instance.StartCoroutine(TouchController.ActivateAfterFrames(2));
			}
			GameUI.Instance.DisableWindowBackground();
		}

		private void InstanceOnLoadDataComplete() {
			onRequireUpdate.SafeInvoke();
		}


		/// <summary>
		/// Reserves one builder from the tally; when none is left it returns false and changes
		/// nothing.
		/// </summary>
		public bool AcquireBuilder() {
			if(_currentFreeBuildersCount > 0) {
				_currentFreeBuildersCount--;
				return true;
			}

			return false;
		}

		public void ShowConfirmCrystalsMessageBox(string titleValue,
		                                          string messageValue,
		                                          string acceptText, 
		                                          Action onAccept) {

			// A leftover callback is logged and then replaced by the new one.
			if(onConfirmCrystalsMessageBoxAccepted != null) {
				Debug.LogWarning("Previous delegate present, logic is corrupted");
			}

			// Handlers are attached on each showing, and both close paths detach them, so a
			// showing followed by a close leaves none attached.
			ConfirmCrystalsMessageBox.Accepted += ConfirmCrystalsMessageBoxOnAccepted;
			ConfirmCrystalsMessageBox.Closed += ConfirmCrystalsMessageBoxOnClosed;

			// The %POSITION placeholder in the title and message templates is replaced by the
			// given values.
			ConfirmCrystalsMessageBox.SetTitleMaskValue("%POSITION", titleValue);
			ConfirmCrystalsMessageBox.SetMessageMaskValue("%POSITION", messageValue);
			ConfirmCrystalsMessageBox.AcceptButtonController.Text = acceptText;
			ConfirmCrystalsMessageBox.Show();

			onConfirmCrystalsMessageBoxAccepted = onAccept;
		}

		/// <summary>
		/// The %QUANTITY placeholder in the message is replaced by the shortfall text, and
		/// accepting the dialog opens the crystal section.
		/// </summary>
		public void ShowMissingCrystalsMessageBox(string messageValue) {
			BuyMissingCrystalsMessageBox.Accepted += BuyMissingCrystalsMessageBoxOnAccepted;
			BuyMissingCrystalsMessageBox.Closed += BuyMissingCrystalsMessageBoxOnClosed;

			BuyMissingCrystalsMessageBox.SetMessageMaskValue("%QUANTITY", messageValue);
			BuyMissingCrystalsMessageBox.Show();
		}

		/// <summary>
		/// Sums the build prices of pending new objects by resource, caps the shown gold and mana
		/// costs at what the player holds, and converts any excess into extra crystals. For
		/// example, with 1500 gold pending and 1000 held, gold reads "1000 - 1000" and the missing
		/// 500 is priced in gems through GemsResourcesMath and added to the crystal requirement.
		/// </summary>
		public void UpdateCurrentResources() {
			var referenceData = ReferenceDataScenario.Instance;
			_currentGold = 0;
			_currentMana = 0;
			_currentCrystals = 0;
			foreach(var editAction in EditController.Instance.EditActions) {
				if(editAction is NewObject) {
					var item = referenceData.GetCatalogItem(editAction.TileComponent.Type);
					// The build price resource picks the total each building adds to; any other
					// resource type is only logged.
					switch(item.BuildPriceResourceType) {
						case ResourceTypes.Gold:
							_currentGold += item.BuildPrice;
							break;
						case ResourceTypes.Mana:
							_currentMana += item.BuildPrice;
							break;
						case ResourceTypes.Gems:
							_currentCrystals += item.BuildPrice;
							break;
						default:
							Debug.LogError("Unhandled resource type: " + item.ResourceType);
							break;
					}
				}
			}

			var buildingProcessScenario = BuildingProcessScenario.Instance;
			int goldAmount = buildingProcessScenario.GetResourceAmount(ResourceTypes.Gold);
			int manaAmount = buildingProcessScenario.GetResourceAmount(ResourceTypes.Mana);

			long excessResources = 0;
			long requiredGold = _currentGold <= goldAmount ? _currentGold : goldAmount;
			long requiredMana = _currentMana <= manaAmount ? _currentMana : manaAmount;
			long requiredCrystals = _currentCrystals;

			if(_currentGold > goldAmount) {
				excessResources += _currentGold - goldAmount;
			}
			if(_currentMana > manaAmount) {
				excessResources += _currentMana - manaAmount;
			}

			if(excessResources > 0) {
				requiredCrystals += GemsResourcesMath.ConvertResourcesToGems(excessResources,
				                                                                    ReferenceDataScenario.Instance.GemsResourcesPriceLevels);
			}

			// While something is pending, a label reads "held - required"; otherwise it shows only
			// the held amount.
			if(_currentGold > 0) {
				GoldLabel.text = string.Format("{0} - {1}", goldAmount, requiredGold);
			}
			else {
				GoldLabel.text = string.Format("{0}", goldAmount);
			}

			if(_currentMana > 0) {
				ManaLabel.text = string.Format("{0} - {1}", manaAmount, requiredMana);
			}
			else {
				ManaLabel.text = string.Format("{0}", manaAmount);
			}
			CrystalsLabel.text = string.Format("{0} - {1}",
			                                   PlayerIdentityScenario.Instance.Player.Crystals, requiredCrystals);

			//Если нехватает кристалов, показываем, сколько не хватает
			long value = PlayerIdentityScenario.Instance.Player.Crystals - requiredCrystals;
			// The crystals-required display shows the shortfall when short; a non-negative balance
			// clears it.
			if(value < 0) {
				GameUI.PlayerCastle.ShowCrystalsRequired(-value);
			}
			else {
				GameUI.PlayerCastle.ShowCrystalsRequired(0);
			}

			OnUpdateCurrentResources.SafeInvoke();
		}


		/// <summary>
		/// Detaches both handlers, hides the box and drops the callback. The accept path also ends
		/// here.
		/// </summary>
		private void ConfirmCrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController) {
			uiMessageBoxController.Closed -= ConfirmCrystalsMessageBoxOnClosed;
			uiMessageBoxController.Accepted -= ConfirmCrystalsMessageBoxOnAccepted;
			uiMessageBoxController.Hide();

			onConfirmCrystalsMessageBoxAccepted = null;
		}

		/// <summary>
		/// The callback runs before the close path clears it.
		/// </summary>
		private void ConfirmCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController) {
			if(onConfirmCrystalsMessageBoxAccepted != null) {
				onConfirmCrystalsMessageBoxAccepted();	
			}

			ConfirmCrystalsMessageBoxOnClosed(uiMessageBoxController);
		}

		private void BuyMissingCrystalsMessageBoxOnClosed(UIMessageBoxController uiMessageBoxController) {
			uiMessageBoxController.Closed -= BuyMissingCrystalsMessageBoxOnClosed;
			uiMessageBoxController.Accepted -= BuyMissingCrystalsMessageBoxOnAccepted;
			uiMessageBoxController.Hide();
		}

		/// <summary>
		/// Accepting the shortfall dialog opens the crystal section before the dialog is closed.
		/// </summary>
		private void BuyMissingCrystalsMessageBoxOnAccepted(UIMessageBoxController uiMessageBoxController) {
			OpenTreasureSection();

			BuyMissingCrystalsMessageBoxOnClosed(uiMessageBoxController);
		}

		/// <summary>
		/// A background click hides the window without further checks.
		/// </summary>
		public void NotifyBackgroungClick(Transform sender) {
			uiObject.SetActive(false);
		}
	}
}
