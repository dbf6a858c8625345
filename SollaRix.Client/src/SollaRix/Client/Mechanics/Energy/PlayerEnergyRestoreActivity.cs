/*
 * Regenerates the player's energy each frame outside raids, at a rate and up to a limit read from
 * the town hall catalog entry for the current town hall level. Those two values are reloaded
 * whenever building data finishes loading or the town hall level changes. Player updates replace
 * the tracked container but carry over the energy accumulated locally.
 */
using System.Linq;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Enums.TowerBuildings;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Energy
{
	/// <summary>
	/// Класс-активити, отвечающий за регенерацию энергии у игрока
	/// в рейде и вне его.
	/// 
	/// Данные:
	/// RestoreSpeed - скорость регенерации (в секунду)
	/// MaxEnergy    - максимальная энергия игрока
	/// </summary>
	public sealed class PlayerEnergyRestoreActivity : IGameLogicActivity
	{
		private static PlayerEnergyRestoreActivity _instance;

		public bool IsInRaid { get; set; }

		public PlayerContainer Player { get; set; }

		public float RestoreSpeed { get; private set; }

		public float MaxEnergy { get; private set; }

		private PlayerEnergyRestoreActivity() { }

		void IGameLogicActivity.Start()
		{
			PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
			BuildingProcessScenario.Instance.LoadDataComplete += OnLoadBuildingsDataComplete;
			BuildingProcessScenario.Instance.TownHallLevelChanged += OnTownHallLevelChanged;
		}

		/// <summary>
		/// Regenerates only while a player is set, no raid is running and energy is below
		/// MaxEnergy. Until reference data loads, MaxEnergy is 0, so any non-negative energy stops
		/// regeneration.
		/// </summary>
		void IGameLogicActivity.Update()
		{
			if (Player == null || IsInRaid || Player.Energy >= MaxEnergy)
				return;

			var delta = Time.unscaledDeltaTime;
			// Energy rises by RestoreSpeed per unscaled second. For example, 0.5 per second over a
			// 0.02 s frame adds 0.01.
			var deltaEnergy = RestoreSpeed * delta;
			Player.Energy += deltaEnergy;
		}

		void IGameLogicActivity.Stop()
		{
			PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
			BuildingProcessScenario.Instance.LoadDataComplete -= OnLoadBuildingsDataComplete;
			BuildingProcessScenario.Instance.TownHallLevelChanged -= OnTownHallLevelChanged;
			_instance = null;
		}
		void OnTownHallLevelChanged()
		{
			GetReferenceData();
		}

		void OnLoadBuildingsDataComplete()
		{
			GetReferenceData();
		}

		void OnPlayerUpdate(PlayerContainer playerContainer)
		{
			// A new container from the server would reset the energy regenerated locally. Copying
			// the current value into it keeps that progress. When the same instance comes back,
			// nothing is copied.
			if (Player != null && playerContainer != Player)
			{ // не отбираем энергию у игрока, если его данные обновились
				playerContainer.Energy = Player.Energy;
			}
			Player = playerContainer;
		}

		/// <summary>
		/// Looks up the catalog entry for the town hall at its current level. If the catalog or the
		/// entry is missing, it logs an error and keeps the previous speed and limit.
		/// </summary>
		private void GetReferenceData()
		{
			TbCatalogItemContainer[] catalog = ReferenceDataScenario.Instance.Catalog;
			if (catalog == null)
			{
				Debug.LogError("Buildings catalog is null");
				return;
			}

			int thLevel = BuildingProcessScenario.Instance.TownHallLevel;

			TbCatalogItemContainer townHallCatalog =
					catalog.FirstOrDefault(i =>
								i.TowerBuildingType == TbTypes.TownHall &&
								i.Level == thLevel);

			if (townHallCatalog == null)
			{
				Debug.LogError(string.Format("Not found town hall catalog item for level {0}", thLevel));
				return;
			}

			RestoreSpeed = townHallCatalog.EnergyRestoreSpeed;
			MaxEnergy = townHallCatalog.MaxEnergy;
		}

		public static PlayerEnergyRestoreActivity Instance
		{
			get { return _instance ?? (_instance = new PlayerEnergyRestoreActivity()); }
		}
	}
}
