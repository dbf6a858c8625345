/*
 * Fetches the PvE map list after each player login, sorts it by CompaignOrder, caches it in
 * PveMapsInfo and raises PveMapNamesAvailable. Single maps are fetched by name through LoadMap,
 * and each reply raises PveMapLoadComplete. LoadMap counts outstanding requests so the reply
 * handler is attached on the first one and detached once the count returns to zero. Stop detaches
 * from PlayerLogin and clears both events.
 */
using SollaRix.Client.Extensions;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid.Maps;
using UnityEngine;

namespace SollaRix.Client.Network.Scenarios
{
    public sealed class PveMapsScenario : INetworkScenario
    {
        public PveMapsScenario()
        {
        }

        public static readonly PveMapsScenario Instance = new PveMapsScenario();
        /// <summary>
        /// Number of LoadMap requests sent but not yet answered; it decides when the reply handler
        /// is attached and detached.
        /// </summary>
        private int _pendingMapLoads;
        public event System.Action<MapGeneralInfoContainer[]> PveMapNamesAvailable;
        public event System.Action<PveRaidMapContainer> PveMapLoadComplete;

        void INetworkScenario.Start()
        {
            PlayerIdentityScenario.Instance.PlayerLogin += OnPlayerLogin;
        }

        void INetworkScenario.Stop()
        {
            PlayerIdentityScenario.Instance.PlayerLogin -= OnPlayerLogin;
            PveMapNamesAvailable = null;
            PveMapLoadComplete = null;
        }

        /// <summary>
        /// Null until a names reply with a non-null MapNames arrives; a later reply without names
        /// keeps the previous array.
        /// </summary>
        public MapGeneralInfoContainer[] PveMapsInfo { get; private set; }

        public bool PveMapsAvailable
        {
            get { return PveMapsInfo != null && PveMapsInfo.Length > 0; }
        }

        /// <summary>
        /// PveMapsInfo must be loaded; null entries are logged and skipped, and null is returned
        /// when no id matches.
        /// </summary>
        public MapGeneralInfoContainer GetPveMap(int mapId)
        {
            for (int i = 0, l = PveMapsInfo.Length; i < l; i++)
            {
                var maps = PveMapsInfo[i];
                if (maps == null)
                {
                    Debug.LogError("NullReferenceException in PveMapScenario at GetPvEMap");
                    continue;
                }

                if (maps.MapId == mapId)
                {
                    return maps;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null and logs when the list is not loaded or the index is outside 0..Length-1.
        /// </summary>
        public MapGeneralInfoContainer GetMapByIndex(int index)
        {
            if (PveMapsInfo == null)
            {
                Debug.LogError("PZDC");
                return null;
            }

            if (index < PveMapsInfo.Length && index >= 0)
            {
                return PveMapsInfo[index];
            }

            Debug.LogError("Cant find map");
            return null;
        }

        public void LoadMap(string mapName)
        {
            // A single handler stays attached while requests are pending, so every request gets its own completion event.
            if (_pendingMapLoads++ == 0)
            {
                NetworkLogic.Instance.Map.GetPveMapByNameResponse += OnGetPveMapComplete;
            }
            // Example: two calls move the counter 0→1 (attach) and 1→2; the first reply brings it
            // to 1 and keeps the handler, the second to 0 and detaches it. Replies are not matched
            // to names.
            NetworkLogic.Instance.Map.GetPveMapByName(mapName);
        }

        /// <summary>
        /// Re-raises the cached array without a server request.
        /// </summary>
        public void UpdateMapsData()
        {
            PveMapNamesAvailable.SafeInvoke(PveMapsInfo);
        }

        /// <summary>
        /// Each login fetches the map list again.
        /// </summary>
        private void OnPlayerLogin()
        {
            GetPveMapNames();
        }

        private void OnGetPveMapComplete(PveRaidMapContainer mapContainer)
        {
            // Clamping keeps the counter from going negative, so the next LoadMap still sees 0 and
            // reattaches the handler.
            if (--_pendingMapLoads <= 0)
            {
                _pendingMapLoads = 0;
                NetworkLogic.Instance.Map.GetPveMapByNameResponse -= OnGetPveMapComplete;
            }
            PveMapLoadComplete.SafeInvoke(mapContainer);
        }

        private void GetPveMapNames()
        {
            // Remove-then-add keeps one subscription when logins repeat before the reply arrives.
            NetworkLogic.Instance.Map.GetPveMapsNamesResponse -= GetPveMapsNamesComplete;
            NetworkLogic.Instance.Map.GetPveMapsNamesResponse += GetPveMapsNamesComplete;
            NetworkLogic.Instance.Map.GetPveMapsNames();
        }

        private void GetPveMapsNamesComplete(MapNamesListContainer container)
        {
            NetworkLogic.Instance.Map.GetPveMapsNamesResponse -= GetPveMapsNamesComplete;

            // PveMapNamesAvailable is raised even for an empty reply, then carrying the previous
            // array or null.
            if (container != null && container.MapNames != null)
            {
                PveMapsInfo = container.MapNames;
                // Sorts the received array in place by ascending CompaignOrder; Array.Sort is not
                // stable, so maps with equal order may come in any sequence.
                System.Array.Sort(PveMapsInfo, CompaignOrderComparison);
            }

            PveMapNamesAvailable.SafeInvoke(PveMapsInfo);
        }

        private static int CompaignOrderComparison(MapGeneralInfoContainer x, MapGeneralInfoContainer y)
        {
            return x.CompaignOrder.CompareTo(y.CompaignOrder);
        }
    }
}
