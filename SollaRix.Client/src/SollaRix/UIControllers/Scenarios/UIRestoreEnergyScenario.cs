using System;
using Assets.Scripts.UIControllers.Scenarios;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using SollaRix.Services.Gems;
using UnityEngine;

namespace SollaRix.UIControllers.Scenarios
{
    /// <summary>
    /// Fills the player's energy up to the town hall's maximum at once, for crystals. The missing
    /// energy is priced as the time it would take to come back by itself, at the crystal price of
    /// time, and the purchase is confirmed through the pay-with-gems scenario.
    /// </summary>
    public sealed class UIRestoreEnergyScenario : MonoBehaviour
    {
        [SerializeField]
        private UIPayWithGemsScenario _payWithGemsScenario;

        /// <summary>
        /// Kept from the start, so the accept handler pays and restores what was offered.
        /// </summary>
        private float _energy;
        private int _gems;

        /// <summary>
        /// Does nothing while the energy is full. For example, 60 energy missing at 0.5 per second
        /// is priced as 120 seconds.
        /// </summary>
        public void StartSceanrio()
        {
            if (_payWithGemsScenario == null)
            {
                Debug.LogError("PayWithGemsScenario reference missing!", this);
                return;
            }

            var player = PlayerIdentityScenario.Instance.Player;
            var townHall = BuildingProcessScenario.Instance.GetTownHallCatalogItemContainer();
            if (player == null || townHall == null)
            {
                return;
            }

            _energy = townHall.MaxEnergy - player.Energy;
            if (_energy <= 0)
            {
                return;
            }

            if (townHall.EnergyRestoreSpeed <= 0)
            {
                Debug.LogError(@"EnergyRestoreSpeed == 0");
                return;
            }

            var restoreTime = TimeSpan.FromSeconds(_energy / townHall.EnergyRestoreSpeed);
            _gems = GemsMath.ConvertToGems(restoreTime, ReferenceDataScenario.Instance.GemsTimePriceLevels);

            _payWithGemsScenario.Accept += PayWithGemsScenarioOnAccept;
            _payWithGemsScenario.Decline += PayWithGemsScenarioOnDecline;
            _payWithGemsScenario.StartScenario(_gems);
        }

        /// <summary>
        /// Each start adds the handlers again, so they come off on either outcome.
        /// </summary>
        private void PayWithGemsScenarioOnDecline(UIPayWithGemsScenario scenario)
        {
            scenario.Accept -= PayWithGemsScenarioOnAccept;
            scenario.Decline -= PayWithGemsScenarioOnDecline;
        }

        /// <summary>
        /// The energy is given and the crystals taken locally before the server request is sent,
        /// so the screen updates without waiting for the reply.
        /// </summary>
        private void PayWithGemsScenarioOnAccept(UIPayWithGemsScenario scenario)
        {
            PayWithGemsScenarioOnDecline(scenario);

            var player = PlayerIdentityScenario.Instance.Player;
            player.Energy += _energy;
            player.Crystals -= _gems;
            GameUI.PlayerCastle.ShowPlayerData();

            NetworkLogic.Instance.Raid.InstantRestoreEnergy(_energy, _gems);
        }
    }
}
