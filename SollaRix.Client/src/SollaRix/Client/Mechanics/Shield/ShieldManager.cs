using System;
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Credentials;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.Shield;
using SollaRix.Services.Enums.Network;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Shield
{
    /// <summary>
    /// The player's castle shield: buys it, counts down the shield and the shield cooldowns, and
    /// ends the shield when the server says so.
    /// </summary>
    public sealed class ShieldManager : IGameLogicActivity
    {
        private static ShieldManager _instance;

        private ShieldManager()
        {
        }

        public static ShieldManager Instance
        {
            get { return _instance ?? (_instance = new ShieldManager()); }
        }

        void IGameLogicActivity.Start()
        {
            NetworkLogic.Instance.Shield.PurchaseResponse += OnPurchaseResponse;
            NetworkLogic.Instance.Shield.EndedResponse += OnEndedResponse;
        }

        void IGameLogicActivity.Update()
        {
            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            if (player == null)
            {
                return;
            }

            // Unscaled time, like the other city timers, so the count goes on while the game is
            // slowed or paused. Neither time goes below zero.
            TimeSpan elapsed = TimeSpan.FromSeconds(Time.unscaledDeltaTime);

            if (player.ShieldRemains > TimeSpan.Zero)
            {
                player.ShieldRemains = player.ShieldRemains > elapsed ? player.ShieldRemains - elapsed : TimeSpan.Zero;
            }

            if (player.ShieldCooldownRemainsList == null)
            {
                return;
            }

            foreach (CoolDownItem item in player.ShieldCooldownRemainsList)
            {
                if (item != null && item.CooldownTimeSpan > TimeSpan.Zero)
                {
                    item.CooldownTimeSpan = item.CooldownTimeSpan > elapsed ? item.CooldownTimeSpan - elapsed : TimeSpan.Zero;
                }
            }
        }

        void IGameLogicActivity.Stop()
        {
            NetworkLogic.Instance.Shield.PurchaseResponse -= OnPurchaseResponse;
            NetworkLogic.Instance.Shield.EndedResponse -= OnEndedResponse;
            // A later Instance access builds a fresh manager, which must be started again.
            _instance = null;
        }

        /// <summary>
        /// Buys the shield: the crystals and the shield time change at once, and the shield cools
        /// down for its duration plus its cooldown, as the server counts it. The caller checks the
        /// crystals first.
        /// </summary>
        public void PurchaseShield(ShieldEntryContainer shieldEntry)
        {
            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            if (player.ShieldCooldownRemainsList == null)
            {
                player.ShieldCooldownRemainsList = new List<CoolDownItem>();
            }

            CoolDownItem cooldownItem = player.ShieldCooldownRemainsList.GetCooldownItem(shieldEntry.Id);
            if (cooldownItem == null)
            {
                cooldownItem = new CoolDownItem { ShieldId = shieldEntry.Id };
                player.ShieldCooldownRemainsList.Add(cooldownItem);
            }
            cooldownItem.CooldownTimeSpan = shieldEntry.DurationSpan + shieldEntry.CooldownSpan;

            PlayerIdentityScenario.Instance.PurchaseShield(shieldEntry);
        }

        /// <summary>
        /// A refused purchase leaves the local crystals and shield wrong, so the game restarts and
        /// reads them again from the server.
        /// </summary>
        private void OnPurchaseResponse(ShieldProcessContainer container)
        {
            if (container.OpResult != OperationResult.Ok)
            {
                PlayerIdentityScenario.Instance.Restart();
            }
        }

        private void OnEndedResponse(ShieldProcessContainer container)
        {
            PlayerContainer player = PlayerIdentityScenario.Instance.Player;
            if (player == null)
            {
                return;
            }

            player.ShieldRemains = TimeSpan.Zero;
            PlayerIdentityScenario.Instance.UpdatePlayerBill();
        }
    }
}
