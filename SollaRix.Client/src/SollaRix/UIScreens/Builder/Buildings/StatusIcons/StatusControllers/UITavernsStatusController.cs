/*
 * Shows "Train!" over taverns that are free and "Ready!" over taverns whose character preparation
 * has finished, on the player's map. Tavern list updates are subscribed only between map load
 * complete and map unload. Selection changes and leaving edit mode rerun the same refresh, while
 * entering edit mode or disabling the controller hides every icon through PushAll. Icons come from
 * the pooled Icons dictionary of the base class, keyed by tile id.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Taverns;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons.StatusControllers
{
	public sealed class UITavernsStatusController : UIBuildingStatusIconsControllerBase
	{
		//--------------------------------------
		// Serialized Fields
		//--------------------------------------

		public string TrainText = "Train!";
		public string ReadyText = "Ready!";

		//--------------------------------------
		// Methods
		//--------------------------------------

		private void OnEnable()
		{
			CityBuilderController.Instance.PlayerMapLoadComplete += OnPlayerMapLoadComplete;
			CityBuilderController.Instance.PlayerMapUnload += OnPlayerMapUnload;
			EditController.Instance.Activated += EditOnActivated;
			EditController.Instance.Deactivated += EditOnDeactivated;
			ObjectsDragController.Instance.SelectedContainerChanged += OnSelectedContainerChanged;

			// Refreshes at once on enable; OnTavernsListUpdated returns early if no player map
			// container exists yet.
			OnTavernsListUpdated();
		}

		private void OnDisable()
		{
			CityBuilderController.Instance.PlayerMapLoadComplete -= OnPlayerMapLoadComplete;
			CityBuilderController.Instance.PlayerMapUnload -= OnPlayerMapUnload;
			EditController.Instance.Activated -= EditOnActivated;
			EditController.Instance.Deactivated -= EditOnDeactivated;
			ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectedContainerChanged;

			PushAll();
		}

		private void OnPlayerMapLoadComplete()
		{
			TavernsManager.Instance.TavernsListUpdated += OnTavernsListUpdated;
			OnTavernsListUpdated();
		}

		private void OnPlayerMapUnload()
		{
			TavernsManager.Instance.TavernsListUpdated -= OnTavernsListUpdated;

			PushAll();
		}

		private void OnSelectedContainerChanged(ObjectsDragController objectsDragController, TileComponent tileComponent)
		{
			if (!EditController.Instance.Active)
			{
				OnTavernsListUpdated();
			}
		}

		private void EditOnDeactivated(EditController editController, bool b)
		{
			OnTavernsListUpdated();
		}

		private void EditOnActivated(EditController editController, MapContainer mapContainer)
		{
			PushAll();
		}

		private void OnTavernsListUpdated()
		{
			var taverns = TavernsManager.Instance.Taverns;

			// Without a loaded player map there are no tiles to anchor icons to.
			if (PlayerMapLoader.Instance.MapContainer == null)
			{
				return;
			}

			foreach (var tavern in taverns)
			{
				var tileComponent = PlayerMapLoader.Instance.MapContainer.TileComponent(tavern.ClientId);
				if (tileComponent == null)
				{
					//In case when a tavern doesn't exist up-to-date (was moved just now for example) 
					continue;
				}

				var process = BuildingsManager.Instance.GetProcess(tavern.ClientId);

				// A selected tavern, or one running a building process, has its icon hidden and is
				// skipped.
				if (tileComponent == ObjectsDragController.Instance.SelectedComponent || process != null)
				{
					Push(tileComponent);
					continue;
				}

				// Checked before any Pull, so the last branch knows whether an icon was already
				// shown for this tile.
				var hadIcon = Icons.ContainsKey(tileComponent.Id);

				// A free tavern is handled first. A tavern preparing a character shows Ready only
				// once PreparationFinished is true, and a tavern still preparing loses any icon it
				// had.
				if (tavern.IsFree)
				{
					var icon = Pull(tileComponent);
					icon.Text = TrainText;
					icon.HideResourceIcon();
				}
				else if (tavern.IsPreparingCharacter && tavern.PreparationFinished)
				{
					var icon = Pull(tileComponent);
					icon.Text = ReadyText;
					icon.HideResourceIcon();
				}
				else if (hadIcon)
				{
					Push(tileComponent);
				}
			}
		}
	}
}
