/*
 * Keeps a town hall storage's capacity and amount in step with the player. Start subscribes to
 * PlayerIdentityScenario.PlayerUpdate and OnDestroy unsubscribes, so each player update refreshes
 * both values. LoadReferenceData and LoadActualState run the same refresh with the current player.
 * Capacity comes from the player container, and the amount comes from BuildingsManager's town hall
 * totals.
 */
using UnityEngine;

using SollaRix.Client.GameMap;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Enums;


namespace SollaRix.Client.Mechanics.Buildings.Resources.Storage
{
    public sealed class TownHallStorageComponent : ResourceStorageBuildingComponent
    {
        protected override void Start()
        {
            base.Start();
            PlayerIdentityScenario.Instance.PlayerUpdate += OnPlayerUpdate;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            PlayerIdentityScenario.Instance.PlayerUpdate -= OnPlayerUpdate;
        }

        private void OnPlayerUpdate(Services.Containers.Credentials.PlayerContainer player)
        {
            // ResourceType is an int compared against cast enum values. Only Gold and Mana are
            // handled, and any other value logs an error and leaves capacity and amount unchanged.
            switch (ResourceType)
            {
                case (int)ResourceTypes.Gold:
                    ResourceCapacity = player.TowerHouseGoldCapacity;
                    ResourceAmount = BuildingsManager.Instance.TownHallGold;
                    break;
                case (int)ResourceTypes.Mana:
                    ResourceCapacity = player.TowerHouseManaCapacity;
                    ResourceAmount = BuildingsManager.Instance.TownHallMana;
                    break;
                default:
                    Debug.LogError("Unhandled ResourceTypes." + (ResourceTypes)ResourceType);
                    break;
            }
        }

        protected override void LoadReferenceData()
        {
            var player = PlayerIdentityScenario.Instance.Player;
            OnPlayerUpdate(player);
        }

        public override void LoadActualState()
        {
            LoadReferenceData();
        }
    }
}
