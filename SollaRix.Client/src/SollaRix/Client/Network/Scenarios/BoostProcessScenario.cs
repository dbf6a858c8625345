/*
 * Keeps a client-side list of boost entries, keyed by building id and catalog id, in step with
 * server responses from NetworkLogic's BoostProcess. Start subscribes the three response handlers
 * and Stop removes them. StartBoost updates the list before the request is sent, and the start
 * response later resets that entry's timers from catalog data. Info responses replace the whole
 * list, and finish responses drop one entry. Any response carrying ShouldSignIn restarts the
 * player identity scenario and leaves the list untouched.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Boost;
using SollaRix.Client.CityBuilder;
using SollaRix.Services.Enums.Network;

namespace SollaRix.Client.Network.Scenarios
{
    public sealed class BoostProcessScenario : INetworkScenario
    {
        #region Fields

        /// <summary>
        /// The single shared instance; the private constructor prevents any other instances from
        /// being created.
        /// </summary>
        public static readonly BoostProcessScenario Instance = new BoostProcessScenario();

        /// <summary>
        /// Public and mutable, so outside code can change it between server updates;
        /// OnGetBoostInfoResponse refills it wholesale.
        /// </summary>
        public readonly List<TbBoostInfoItemContainer> BoostInfoItems = new List<TbBoostInfoItemContainer>();

        #endregion

        #region Events

        /// <summary>
        /// Raised after each list change that comes from a server response, and also by StartBoost
        /// when on the player's map.
        /// </summary>
        public event Action BoostDataReceived;

        #endregion

        private BoostProcessScenario()
        {

        }

        #region INetworkScenario

        void INetworkScenario.Start()
        {
            NetworkLogic.Instance.BoostProcess.BoostStartResponse += OnBoostStartResponse;
            NetworkLogic.Instance.BoostProcess.BoostFinishedResponse += OnBoostFinishedResponse;
            NetworkLogic.Instance.BoostProcess.GetBoostInfoResponse += OnGetBoostInfoResponse;

            // Clearing it here drops any handlers added before Start, so listeners must subscribe
            // after Start runs.
            BoostDataReceived = null;
        }

        void INetworkScenario.Stop()
        {
            NetworkLogic.Instance.BoostProcess.BoostStartResponse -= OnBoostStartResponse;
            NetworkLogic.Instance.BoostProcess.BoostFinishedResponse -= OnBoostFinishedResponse;
            NetworkLogic.Instance.BoostProcess.GetBoostInfoResponse -= OnGetBoostInfoResponse;

            BoostDataReceived = null;
        }

        #endregion

        /// <summary>
        /// Only sends the request; the list changes later, when OnGetBoostInfoResponse runs.
        /// </summary>
        public void GetBoostInfo()
        {
            NetworkLogic.Instance.BoostProcess.GetBoostInfo();
        }

        /// <summary>
        /// Linear search that returns the first entry for the building, or null when it has none.
        /// </summary>
        public TbBoostInfoItemContainer GetBoostInfo(int clientId)
        {
            for (int i = 0, c = BoostInfoItems.Count; i < c; i++)
            {
                var item = BoostInfoItems[i];
                if (item.TbClientId == clientId)
                {
                    return item;
                }
            }
            return null;
        }

        public bool IsBoosted(int clientId)
        {
            var item = GetBoostInfo(clientId);
            // An entry whose remaining time is zero or negative counts as not boosted; for
            // example, 00:00:05 gives true and 00:00:00 gives false.
            return item != null && item.RamainsTime > TimeSpan.Zero;
        }

        public void StartBoost(int catalogId, int clientId)
        {
            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(catalogId);

            TbBoostInfoItemContainer boostInfoItem = null;
            // Matches on both building and catalog id, while most other lookups match on building
            // id alone, so one building can hold several entries and those lookups take the first.
            foreach (var cont in BoostInfoItems)
            {
                if (cont.TbClientId == clientId && cont.TbCatalogId == catalogId)
                {
                    boostInfoItem = cont;
                    break;
                }
            }

            // Reuses the entry for the same pair, or appends a new one, so repeated starts never
            // add duplicates.
            if (boostInfoItem == null)
            {
                boostInfoItem = new TbBoostInfoItemContainer();

                BoostInfoItems.Add(boostInfoItem);
            }

            boostInfoItem.TbClientId = clientId;
            boostInfoItem.TbCatalogId = catalogId;
            boostInfoItem.RamainsTime = catalogItem.BoostTime;
            boostInfoItem.ElpasedTime = TimeSpan.Zero;

            // Local state is set before the request, so readers see the boost at once, without
            // waiting for the reply.
            NetworkLogic.Instance.BoostProcess.StartBoost(catalogId, clientId);

            // Off the player's map the event is not raised here, and listeners only hear of the
            // change from OnBoostStartResponse.
            if (CityBuilderController.Instance.IsPlayerMap)
            {
                BoostDataReceived.SafeInvoke();
            }
        }

        /// <summary>
        /// Removes only the first entry for the building, and other catalog entries for it stay.
        /// Returning straight after RemoveAt keeps the cached count c from going stale.
        /// </summary>
        public void ResetBoost(int clientId)
        {
            for (int i = 0, c = BoostInfoItems.Count; i < c; i++)
            {
                var item = BoostInfoItems[i];
                if (item.TbClientId == clientId)
                {
                    BoostInfoItems.RemoveAt(i);
                    return;
                }
            }
        }

        private void OnGetBoostInfoResponse(TbBoostInfoContainer container)
        {
            if (container.OpResult == OperationResult.ShouldSignIn)
            {
                PlayerIdentityScenario.Instance.Restart();
                return;
            }

            // Replaces the list rather than merging into it; a null item array leaves the list
            // empty.
            BoostInfoItems.Clear();

            if (container.TbBoostInfoItems != null)
            {
                BoostInfoItems.AddRange(container.TbBoostInfoItems);
            }

            BoostDataReceived.SafeInvoke();
        }

        private void OnBoostStartResponse(TbBoostChangeContainer container)
        {
            if (container.OpResult == OperationResult.ShouldSignIn)
            {
                PlayerIdentityScenario.Instance.Restart();
                return;
            }

            TbBoostInfoItemContainer boostInfo = null;
            // Matches on both building and catalog id, so only the started boost's timers are
            // restarted.
            for (int i = 0, c = BoostInfoItems.Count; i < c; i++)
            {
                var item = BoostInfoItems[i];
                if (item.TbClientId == container.TbClientId && item.TbCatalogId == container.TbCatalogId)
                {
                    boostInfo = item;
                    break;
                }
            }
            // Adds an entry when the server confirms a boost that the list lacks, for example
            // after an info response has replaced the list.
            if (boostInfo == null)
            {
                boostInfo = new TbBoostInfoItemContainer
                {
                    TbClientId = container.TbClientId,
                    TbCatalogId = container.TbCatalogId
                };

                BoostInfoItems.Add(boostInfo);
            }

            var catalogItem = ReferenceDataScenario.Instance.GetCatalogItem(boostInfo.TbCatalogId);
            // When no catalog item is found, the entry keeps whatever timer values it already had.
            if (catalogItem != null)
            {
                boostInfo.RamainsTime = catalogItem.BoostTime;
                boostInfo.ElpasedTime = TimeSpan.Zero;
            }

            BoostDataReceived.SafeInvoke();
        }

        private void OnBoostFinishedResponse(TbBoostChangeContainer container)
        {
            if (container.OpResult == OperationResult.ShouldSignIn)
            {
                PlayerIdentityScenario.Instance.Restart();
                return;
            }

            // Matches on building id only, so it removes that building's first entry whatever its
            // catalog id; the break after RemoveAt avoids indexing past the shortened list.
            for (int i = 0, c = BoostInfoItems.Count; i < c; i++)
            {
                var item = BoostInfoItems[i];
                if ((item != null) && (item.TbClientId == container.TbClientId))
                {
                    BoostInfoItems.RemoveAt(i);

                    break;
                }
            }

            BoostDataReceived.SafeInvoke();
        }
    }
}
