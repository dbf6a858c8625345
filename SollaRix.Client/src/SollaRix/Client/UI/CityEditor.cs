/*
 * Runs the city edit screen. OpenScreen shows the panel, turns on the city map and edit mode, and
 * subscribes to the button clicks and to EditController events. CloseScreen undoes each of those
 * steps, so the two calls must stay paired to avoid duplicate handlers. The shop button opens an
 * item section, and the tile, trap and building buttons fill a grid by cloning a template element
 * for each asset key. Clicking a cloned item creates a draggable tile at the camera's center cell
 * through EditController, then restores the shop and run buttons. The run-castle button is
 * disabled while EditController is active; clicking it saves the camera and closes the screen.
 */
using System;
using System.Linq;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.UI.Runner;
using SollaRix.Client.UIInput;
using SollaRix.Services;
using SollaRix.Services.Containers.Raid;
using UnityEngine;
using SollaRix.Client.Camera;

namespace SollaRix.Client.UI
{
	public sealed class CityEditor : MonoBehaviour
	{
		public CityEditorControls Controls;
		public Action PlaySelectedMap;

        internal TouchManager TouchManager;

		public CityEditor()
		{
		}

		public void OpenScreen()
		{
			Controls.Panel.SetActive(true);
			Controls.ItemsSection.Panel.SetActive(false);

			Controls.DisplayShopButtonController.Click += DisplayShopButtonOnClick;

			Controls.RunCastleButtonController.Click += RunCastleButtonOnClick;

			Controls.ShowTilesListButtonController.Click += ShowTilesListButtonOnClick;
			Controls.ShowTrapsListButtonController.Click += ShowTrapsListButtonOnClick;
			Controls.ShowBuildingsListButtonController.Click += ShowBuildingsListButtonOnClick;
			Controls.CloseItemsListButtonController.Click += CloseItemsListButtonOnClick;

			CityBuilderController.Instance.MapGameObject.SetActive(true);
			CityBuilderController.Instance.EditModeEnabled = true;

			EditController.Instance.Activated += EditControllerOnActivated;
			EditController.Instance.Deactivated += EditControllerOnDeactivated;
		}
		/// <summary>
		/// Requires TouchManager to be assigned before the call. Closes the raid input modes,
		/// restores and centers the camera, then reopens the screen.
		/// </summary>
		public void ReOpenScreen()
		{
            TouchManager.CloseScreenRaid();
			KeyboardManager.Instance.CloseScreenRaid();
			CameraController.Instance.RestoreCameraOverGrid();
			CameraController.Instance.CityBuilder.ShiftToCenter();
			OpenScreen();
		}

		/// <summary>
		/// Running the castle is blocked while an edit session is active and allowed again when it
		/// ends.
		/// </summary>
		private void EditControllerOnActivated(EditController editController, Client.GameMap.MapLoaders.PlayerCastle.MapContainer mapContainer)
		{
			Controls.RunCastleButtonController.Button.isEnabled = false;
		}
		private void EditControllerOnDeactivated(EditController editController, bool b)
		{
			Controls.RunCastleButtonController.Button.isEnabled = true;
		}

		/// <summary>
		/// Hides the shop and run buttons while the list is open and shows the buildings list first
		/// by default.
		/// </summary>
		private void DisplayShopButtonOnClick(UIButtonController uiButtonController)
		{
			Controls.ItemsSection.Panel.SetActive(true);
			Controls.DisplayShopButtonController.gameObject.SetActive(false);
			Controls.RunCastleButtonController.gameObject.SetActive(false);
			ShowBuildingsListButtonOnClick(Controls.ShowBuildingsListButtonController);
		}
		public void CloseScreen()
		{
			Controls.Panel.SetActive(false);
			Controls.ItemsSection.Panel.SetActive(false);

			Controls.DisplayShopButtonController.Click -= DisplayShopButtonOnClick;
			Controls.RunCastleButtonController.Click -= RunCastleButtonOnClick;
			Controls.ShowTilesListButtonController.Click -= ShowTilesListButtonOnClick;
			Controls.ShowTrapsListButtonController.Click -= ShowTrapsListButtonOnClick;
			Controls.ShowBuildingsListButtonController.Click -= ShowBuildingsListButtonOnClick;
			Controls.CloseItemsListButtonController.Click -= CloseItemsListButtonOnClick;
			CityBuilderController.Instance.MapGameObject.SetActive(false);
			EditController.Instance.Activated -= EditControllerOnActivated;
			EditController.Instance.Deactivated -= EditControllerOnDeactivated;
		}

		private void RunCastleButtonOnClick(UIButtonController uiButtonController)
		{
			CameraController.Instance.SaveCameraOverGrid();
			CloseScreen();
		}

		/// <summary>
		/// Removes itself from RaidComplete, so it runs once for each subscription.
		/// </summary>
		private void OnRaidComplete(TotalRaidContainer totalRaidContainer)
		{
            TouchManager.CloseScreenRaid();
			KeyboardManager.Instance.CloseScreenRaid();
			OpenScreen();
			CameraController.Instance.RestoreCameraOverGrid();
			RaidController.Instance.RaidComplete -= OnRaidComplete;
		}

		private void ShowTilesListButtonOnClick(UIButtonController uiButtonController)
		{
			string[] titles = SyncAssetCollections.Tiles.GetKeys();
			Controls.SectionTitleLabel.text = uiButtonController.Label.text;
			ShowItemsList(titles, CreateTile, Controls.ItemsSection);
		}
		private void ShowTrapsListButtonOnClick(UIButtonController uiButtonController)
		{
			string[] titles = SyncAssetCollections.Traps.GetKeys();
			Controls.SectionTitleLabel.text = uiButtonController.Label.text;
			ShowItemsList(titles, CreateTrap, Controls.ItemsSection);
		}
		private void ShowBuildingsListButtonOnClick(UIButtonController uiButtonController)
		{
			string[] titles = SyncAssetCollections.Buildings.GetKeys();
			Controls.SectionTitleLabel.text = uiButtonController.Label.text;
			ShowItemsList(titles, CreateBuilding, Controls.ItemsSection);
		}

		private void CloseItemsListButtonOnClick(UIButtonController uiButtonController)
		{
			HideItemsList(Controls.ItemsSection);
			Controls.DisplayShopButtonController.gameObject.SetActive(true);
			Controls.RunCastleButtonController.gameObject.SetActive(true);
		}

		/// <summary>
		/// The template is activated before cloning so each clone starts active, then deactivated
		/// afterwards so it does not show in the grid itself. Clones go under the template's
		/// parent, which ClearItemsList expects to be Grid. Each clone's label is set to the asset
		/// key, and the click handlers later read that label back as the key. When titles is empty,
		/// only the template is toggled and the grid is repositioned.
		/// </summary>
		private void ShowItemsList(string[] titles, Action<UIButtonController> clickHandler, CityEditorSectionControls controls)
		{
			ClearItemsList(controls);
			controls.Panel.SetActive(true);
			GameObject gridElementGameObject = controls.GridElement;
			gridElementGameObject.SetActive(true);
			if (gridElementGameObject.GetComponent<UIButtonController>() == null)
			{
				Debug.LogError(@"UIButtonController component is missing", gridElementGameObject.gameObject);
				return;
			}
			for (int i = 0, count = titles.Length; i < count; i++)
			{
				string title = titles[i];
				GameObject gameObject = (GameObject)Instantiate(gridElementGameObject);
				Transform transform = gameObject.transform;
				transform.parent = gridElementGameObject.transform.parent;
				transform.position = Vector3.zero;
				transform.localScale = Vector3.one;
				UIButtonController controller = gameObject.GetComponent<UIButtonController>();
				controller.Label.text = title;
				controller.Button.isEnabled = true;
				controller.Click += clickHandler;
			}
			gridElementGameObject.SetActive(false);
			controls.Grid.Reposition();
		}

		private void HideItemsList(CityEditorSectionControls controls)
		{
			ClearItemsList(controls);
			controls.Panel.SetActive(false);
		}
		private static void ClearItemsList(CityEditorSectionControls controls)
		{
			Transform gridParent = controls.Grid.transform;
			Transform gridElement = controls.GridElement.transform;
			// Runs backwards because detaching a child shifts the indices of the children after
			// it. The template element is skipped so it survives for the next fill.
			for (int i = gridParent.childCount - 1, n = 0; i >= n; i--)
			{
				Transform child = gridParent.GetChild(i);
				if (child != gridElement)
				{
					child.parent = null;
					child.gameObject.SetActive(false);
					DestroyImmediate(child.gameObject);
				}
			}
		}

		/// <summary>
		/// The button label is used as the trap key. An unknown key is logged and nothing is
		/// created.
		/// </summary>
		private void CreateTrap(UIButtonController controller)
		{
			string uiNameKey = controller.Label.text;
			string tileType = uiNameKey;

			SyncAssetCollection collection = SyncAssetCollections.Traps;
			if (!collection.Contains(tileType))
			{
				Debug.LogError(tileType + @" not found in Resources/Traps");
				return;
			}
			GameObject prefab = collection.GetItem(tileType).CityPrefab;
			CreateObject(prefab, tileType, Controls.ItemsSection);
		}
		/// <summary>
		/// Same flow as CreateTrap but looks the key up among the tiles.
		/// </summary>
		private void CreateTile(UIButtonController controller)
		{
			string tileType = controller.Label.text;
			SyncAssetCollection syncAssetCollection = SyncAssetCollections.Tiles;
			if (!syncAssetCollection.Contains(tileType))
			{
				Debug.LogError(string.Format("{0} not found in Resources/Tiles", tileType));
				return;
			}
			GameObject prefab = syncAssetCollection.GetItem(tileType).CityPrefab;
			CreateObject(prefab, tileType, Controls.ItemsSection);
		}
		/// <summary>
		/// Same flow as CreateTrap but looks the key up among the buildings.
		/// </summary>
		private void CreateBuilding(UIButtonController controller)
		{
			string uiNameKey = controller.Label.text;
			string tileType = uiNameKey;

			SyncAssetCollection collection = SyncAssetCollections.Buildings;
			if (!collection.Contains(tileType))
			{
				Debug.LogError(tileType + @" not found in Resources/Buildings/CityBuilder");
				return;
			}
			GameObject prefab = collection.GetItem(tileType).CityPrefab;
			CreateObject(prefab, tileType, Controls.ItemsSection);
		}

		/// <summary>
		/// Places the new structure at the camera's center cell and parents it under the map. An
		/// edit session is opened on the player's map container if none is running. If the new tile
		/// overlaps existing objects, it is picked up for dragging. It is always made the selected
		/// component, and the session is deactivated with false only when the changes are valid.
		/// Touch input is reactivated after 3 frames.
		/// </summary>
		private void CreateObject(GameObject prefab, string tileType, CityEditorSectionControls controls)
		{
			CityBuilderController cityBuilderController = CityBuilderController.Instance;
			var structure = new Structure() { Type = tileType, Position = cityBuilderController.CameraCenterCell };

			TileComponent tileComponent = PlayerMapLoader.CreateDragableTileComponent(structure, prefab);
			tileComponent.transform.parent = MapManager.Instance.MapTransform;

			EditController editController = EditController.Instance;
			if (!editController.Active)
			{
				editController.Activate(PlayerMapLoader.Instance.MapContainer);
			}
			editController.New(tileComponent);
			if (editController.HaveConflicts(tileComponent))
				ObjectsDragController.PickUp(tileComponent);
			ObjectsDragController.Instance.SelectedComponent = tileComponent;
			if (editController.ChangesValid)
				editController.Deactivate(false);

			Controls.ItemsSection.Panel.SetActive(false);
			Controls.DisplayShopButtonController.gameObject.SetActive(true);
			Controls.RunCastleButtonController.gameObject.SetActive(true);

			TouchController.Instance.StartCoroutine(TouchController.ActivateAfterFrames(3));
		}

		/// <summary>
		/// Serializable so the section's panel, grid and template element can be assigned in the
		/// Unity inspector.
		/// </summary>
		[Serializable]
		public sealed class CityEditorSectionControls
		{
			public GameObject Panel;
			public UIGrid Grid;
			public GameObject GridElement;
		}

		/// <summary>
		/// Serializable so every panel, button and label reference can be assigned in the Unity
		/// inspector.
		/// </summary>
		[Serializable]
		public sealed class CityEditorControls
		{
			public GameObject Panel;
			public UIButtonController RunCastleButtonController;

			public UIButtonController ShowTilesListButtonController;
			public UIButtonController ShowTrapsListButtonController;
			public UIButtonController ShowBuildingsListButtonController;
			public UIButtonController CloseItemsListButtonController;

			public UIButtonController DisplayShopButtonController;
			public UILabel SectionTitleLabel;

			public CityEditorSectionControls ItemsSection;

			public RaidScreen RaidScreen;
		}
	}
}
