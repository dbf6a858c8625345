/*
 * Shows the context panel for the city tile selected in the player's castle, through one of
 * several ContextUILogic handlers. Start builds the handlers in priority order, each pointing back
 * to this controller so it can reach the inspector-wired control groups. Selection changes,
 * edit-mode toggles, building and boost data updates, and champion updates all lead to the private
 * ShowContextUI. It first cancels the active logic, then gives the tile to the first logic whose
 * CanHandle accepts it. Only one logic is active at a time, and a new selection also plays a
 * vertical bounce on the tile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.UIControllers;
using Assets.Scripts.UIScreens.Builder.Buildings.MagicForge;
using Assets.Scripts.UIScreens.Builder.Buildings.Mines;
using Assets.Scripts.UIScreens.Builder.ContextUI.Handlers;
using Assets.Scripts.UIScreens.Builder.ContextUI.Handlers.Buildings;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers;
using Assets.Scripts.UIScreens.Builder.ContextUI.SubControllers.Mines;
using Assets.Scripts.UIScreens.Builder.Shop;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI.ContextUI.Handlers;
using SollaRix.Client.UI.ContextUI.SubControllers;
using static SollaRix.Client.UI.GameUI;
using SollaRix.Services;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;
using Object = UnityEngine.Object;
using Screen = SollaRix.Services.Screen;

namespace SollaRix.Client.UI.ContextUI
{
	public sealed class ContextUIController : MonoBehaviour
	{
		/// <summary>
		/// The control groups are serializable so the inspector can assign each building's panels,
		/// windows and message boxes. The logic classes read them through Controller.
		/// </summary>
		[Serializable]
		public sealed class TavernControls
		{
			public BoostableContextUIController NormalContextUI;
			public BoostableContextUIController BoostedContextUI;
			public TavernTrainUIController TrainNormalContextUI;
			public TavernTrainUIController TrainBoostContextUI;
			public Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionInfo.ChampionInfoWindowController ChampionInfoWindow;
			public Assets.Scripts.UIScreens.Builder.Buildings.Tavern.ChampionsPallete.ChampionsPalleteWindowController ChampionsPalleteWindow;
			public UIMaskedMessageBoxController BoostMessageBox;
			public UIMaskedMessageBoxController CrystalsMessageBox;
			public UIMessageBoxController DiscardBoostMessageBox;
			public UIMessageBoxController InstantTrainMessageBox;
			public UIMessageBoxController DiscardCharacterPreparationMessageBox;
		}

		[Serializable]
		public sealed class MagicForgeControls
		{
			public FunctionalContextUIController StallContextUI;
			public ProgressContextUIController ProgressContextUI;
			public MagicForgeWindowController MainWindow;
			public UIMaskedMessageBoxController MissingCrystalsMessageBox;
			public UIMaskedMessageBoxController ConfirmCrystalsMessageBox;
			public UIMessageBoxController CancelCharacterUpgradeMessageBox;
		}

		[Serializable]
		public sealed class MineControls
		{
			public MineContextUIController BasicContextUI;
			public MineBoostableContextUIController NormalContextUI;
			public MineBoostableContextUIController BoostedContextUI;
			public UIMaskedMessageBoxController BoostMessageBox;
			public UIMaskedMessageBoxController CrystalsMessageBox;
			public UIMessageBoxController DiscardBoostMessageBox;
		}

		[Serializable]
		public sealed class BuildersHutControls
		{
			public UIWidget Container;
			public UIButtonController InfoButton;
		}

		[Serializable]
		public sealed class InstantControls
		{
			public InstantContextUIComponent ContextUI;
			public UIMessageBoxController CancelUpgradeMessageBox;
			public UIMaskedMessageBoxController ConfirmCrystalsMessageBox;
			public UIMaskedMessageBoxController BuyMissingCrystalsMessageBox;
		}

		[Serializable]
		public sealed class EditModeControls
		{
			public UIWidget Container;
			public UIButtonController RotateButtonController;
			public UIButtonController SwapButtonController;
		}

		public ChampionTrainingProgressManager ChampionTrainingProgressManager;
		public CommonContextUIController Basic;
		public InstantControls Instant;
		public TavernControls Tavern;
		public MagicForgeControls MagicForge;
		public MineControls Mines;
		public BuildersHutControls BuildersHut;
		public EditModeControls EditMode;
		public UIMaskedMessageBoxController ConfirmCrystalsMessageBox;
		public UIMaskedMessageBoxController BuyMissingCrystalsMessageBox;
		public UIMessageBoxController ReleaseBuilderMessageBox;
		public MinesSceneUIManager MinesSceneUiManager;
		[HideInInspector]
		public ShopController Shop;

		/// <summary>
		/// Array order is priority order. The first logic that accepts a tile wins, so a logic
		/// placed earlier takes precedence over later ones for the same tile.
		/// </summary>
		private ContextUILogic[] _logics;
		/// <summary>
		/// The logic now showing a panel, or null. It must be cancelled through DisableUI before
		/// another one is chosen, so that its handlers are removed.
		/// </summary>
		private ContextUILogic _logic;

		public void HideContextUI()
		{
			DisableUI();
		}

		/// <summary>
		/// Rebuilds the panel for the current selection. Because it goes through the selection
		/// handler, it also bounces the tile when one is selected.
		/// </summary>
		public void ShowContextUI()
		{
			var odController = ObjectsDragController.Instance;
			OnSelectedContainerChanged(odController, odController.SelectedComponent);
		}

#region Lifecycle

		private void Awake()
		{
			Shop = GameUI.ShopController;
		}

		private void Start()
		{
			// Outside the player's castle no logics are built, so _logics stays null and
			// ShowContextUI must not be reached there.
			if (GameLogic.Instance.GameScreen != Screen.PlayerCastle)
				return;

			// Returning here leaves _logics null, just as leaving the castle screen does.
			if (Tavern == null)
			{
				Debug.LogError("Tavern reference missing", gameObject);
				return;
			}

			_logics = new ContextUILogic[]
			{
				new EditModeUILogic {Controller = this},
				new UpgradingUILogic {Controller = this},
				new TavernTrainUILogic {Controller = this},
				new TavernFreeUILogic {Controller = this},
				new MagicForgeUILogic {Controller = this},
				new MineUILogic {Controller = this},
				new BuildersHutUILogic {Controller = this},
				new SimpleUILogic {Controller = this}
			};
		}

		private void OnEnable()
		{
			// Clears any panel left from an earlier enable before the events are hooked. Every
			// subscription below is mirrored in OnDisable.
			DisableUI();

			ObjectsDragController.Instance.SelectedContainerChanged += OnSelectedContainerChanged;
			EditController.Instance.Activated += EditOnActivated;
			EditController.Instance.Deactivated += EditOnDeactivated;
			BuildingsManager.Instance.DataUpdated += OnBuildingsDataChanged;
			BoostProcessScenario.Instance.BoostDataReceived += OnBuildingsDataChanged;
			PlayerIdentityScenario.Instance.PlayerChampionsUpdate += OnPlayerChampionsUpdate;
		}

		private void OnDisable()
		{
			ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectedContainerChanged;
			EditController.Instance.Activated -= EditOnActivated;
			EditController.Instance.Deactivated -= EditOnDeactivated;
			BuildingsManager.Instance.DataUpdated -= OnBuildingsDataChanged;
			BoostProcessScenario.Instance.BoostDataReceived -= OnBuildingsDataChanged;
			PlayerIdentityScenario.Instance.PlayerChampionsUpdate -= OnPlayerChampionsUpdate;
		}

		/// <summary>
		/// Leaving edit mode re-runs the logic choice, so the selected tile gets the panel that
		/// fits the normal mode.
		/// </summary>
		private void EditOnDeactivated(EditController editController, bool revertChanges)
		{
			var tileComponent = ObjectsDragController.Instance.SelectedComponent;
			if (tileComponent != null)
				ShowContextUI(tileComponent);
		}

		/// <summary>
		/// Entering edit mode re-runs the logic choice for the selected tile under the new edit
		/// state.
		/// </summary>
		private void EditOnActivated(EditController editController, MapContainer mapContainer)
		{
			var tileComponent = ObjectsDragController.Instance.SelectedComponent;
			if (tileComponent != null)
				ShowContextUI(tileComponent);
		}

		private void OnPlayerChampionsUpdate(List<PlayerChampionContainer> playerChampionContainers)
		{
			var tileComponent = ObjectsDragController.Instance.SelectedComponent;

			if (tileComponent != null)
			{
				var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(tileComponent.Type);
				// Champion changes affect only tavern and forge panels, so other selections are
				// left as they are.
				if (catalogItem != null && (catalogItem.TowerBuildingType == TbTypes.Tavern ||
				                            catalogItem.TowerBuildingType == TbTypes.Forge))
					ShowContextUI(tileComponent);
			}
		}

		/// <summary>
		/// Shared by building data and boost data updates. It refreshes the panel so it reflects
		/// the new state.
		/// </summary>
		private void OnBuildingsDataChanged()
		{
			var tileComponent = ObjectsDragController.Instance.SelectedComponent;
			if (tileComponent != null)
				ShowContextUI(tileComponent);
		}

		private void OnSelectedContainerChanged(ObjectsDragController objectsDragController, TileComponent tileComponent)
		{
			ShowContextUI(tileComponent);
			if (tileComponent != null)
				Bounce(tileComponent);
		}

		private void ShowContextUI(TileComponent tileComponent)
		{
			// The previous logic is cancelled even when the new tile is null, so deselecting hides
			// the panel.
			DisableUI();

			// The second test catches a tile whose game object has already been destroyed.
			if (tileComponent == null || tileComponent.gameObject == null)
				return;

			// A tile newly placed during an active edit gets no panel at all.
			if (EditController.Instance.IsNew(tileComponent) && EditController.Instance.Active)
				return;

			for (int i = 0, l = _logics.Length; i < l; i++)
			{
				var logic = _logics[i];
				if (logic == null || !logic.CanHandle(tileComponent))
					continue;

				_logic = logic;
				break;
			}

			// When no logic accepts the tile, it is left without a panel.
			if (_logic == null)
				return;

			// The tile is assigned before Handle, because the handlers read TileComponent right
			// away.
			_logic.TileComponent = tileComponent;
			_logic.Handle();
		}

		private void DisableUI()
		{
			if (_logic == null)
				return;

			_logic.Cancel();
			// The tile reference is dropped together with the logic, so a cancelled logic keeps no
			// old tile.
			_logic.TileComponent = null;
			_logic = null;
		}

		private void Bounce(TileComponent tileComponent)
		{
			StartCoroutine(BounceCoroutine(GameConst.CityBuildingBounceTime, GameConst.CityBuildingBounceClip, tileComponent.transform));
		}

		/// <summary>
		/// Each frame adds the frame time and sets world Y to the curve sampled at time divided by
		/// bounceTime. With bounceTime 0.3, time 0.15 samples the curve at 0.5. The last sample can
		/// pass 1, for example time 0.31 samples about 1.033. A destroyed transform only skips
		/// frames until the time runs out.
		/// </summary>
		private static IEnumerator BounceCoroutine(float bounceTime, AnimationCurve bounceCurve, Transform transform)
		{
			var time = 0f;
			while (time < bounceTime)
			{
				yield return null;

				time += Time.deltaTime;

				if (transform == null || bounceCurve == null)
					continue;

				var position = transform.position;
				position.y = bounceCurve.Evaluate(time / bounceTime);
				transform.position = position;
			}
		}

#endregion

		/// <summary>
		/// Lets the component's inspector menu re-run the panel choice for the current selection
		/// without bouncing the tile.
		/// </summary>
		[ContextMenu("Blink UI")]
		private void Blink()
		{
			ShowContextUI(ObjectsDragController.Instance.SelectedComponent);
		}
	}
}
