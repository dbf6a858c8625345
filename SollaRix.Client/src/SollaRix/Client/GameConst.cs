/*
 * Holds the scene's tuning values in one MonoBehaviour that registers itself as the static
 * Instance when it awakes. The static properties read through Instance on every call and keep no
 * copy, so a field changed on the component shows up in the next read. They can only be used
 * between Awake and OnDestroy; while Instance is null, any static property throws a
 * NullReferenceException.
 */
using System;
using SollaRix.Client.Network;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client
{
    /// <summary>
    /// The scene's tuning values. The server's common properties overwrite some of them at run
    /// time, so the static accessors read the instance live.
    /// </summary>
    public sealed class GameConst : MonoBehaviour
    {
        /// <summary>
        /// Set only by Awake and cleared only by OnDestroy. When more than one GameConst awakes,
        /// the static properties read the last one.
        /// </summary>
        public static GameConst Instance { get; private set; }

        public bool m_TutorialEnabled;

        public int m_PlayerDefaultMapSizeX = 30;
        public int m_PlayerDefaultMapSizeZ = 30;
        public string m_PlayerDefaultMapSkyboxType = "Default";

        /// <summary>
        /// The size of one grid cell in world units.
        /// </summary>
        public float SizeTileX = 2f;
        public float SizeTileZ = 2f;

        public float CameraDeadZoneInTiles = 2f;
        public float m_MinCityCameraHeight = 10f;

        public Color TileColorSelected = Color.green;
        public Color TileColorHasConflict = Color.red;
        public Color TileColorNewTile = Color.yellow;

        public float m_CityBuildingGlowTime = 1f;
        public AnimationCurve m_CityBuildingGlowCurve = new AnimationCurve();
        public float m_CityBuildingBounceTime = 0.3f;
        public AnimationCurve m_CityBuildingBounceClip = new AnimationCurve();

        public bool m_ShowGridOnlyOnDrag;

        public int m_MaxTilesMineCanEngage = 10;
        public int m_MinTileResourcesAmount = 100;
        public int m_MaxResourceSacksPerMine = 3;
        public float m_MineResourceDischargePeriod = 5f;

        public float m_TavernBoostMinutes = 60f;
        public float m_MineBoostMinutes = 60f;

        public string m_ChampionsGraveCityPrefabResourcesPath = "ChampionGraves/ChampionGrave";
        public bool m_BypassBattleMapLeveling;
        public float m_AutomaticRestartTimeInSeconds = 600f;
        public int m_MaxReconnectAttempts = 3;

        public NetworkSettings m_NetworkSettings = new NetworkSettings();
        public ServerSettings m_ServerSettings;

        private void Awake()
        {
            // Nothing checks for an earlier instance, so a later Awake replaces it.
            Instance = this;
        }

        private void OnDestroy()
        {
            // The comparison stops an older instance that is destroyed after a newer one awoke
            // from clearing the newer one.
            if (Instance == this)
                Instance = null;
        }

        public static bool TutorialEnabled { get { return Instance.m_TutorialEnabled; } }

        public static IntVector2 PlayerDefaultMapSize
        {
            // Builds a new value on each read from the two size fields, for example 30 by 30 with
            // the defaults.
            get { return new IntVector2(Instance.m_PlayerDefaultMapSizeX, Instance.m_PlayerDefaultMapSizeZ); }
        }

        public static string PlayerDefaultMapSkybox { get { return Instance.m_PlayerDefaultMapSkyboxType; } }

        public static IntVector2 SizeTile
        {
            // The casts drop any fraction, so a SizeTileX of 2.5 gives a cell size of 2 here,
            // while SizeTileVector keeps 2.5.
            get { return new IntVector2((int)Instance.SizeTileX, (int)Instance.SizeTileZ); }
        }

        public static Vector3 SizeTileVector
        {
            // The y component is always 1; only the horizontal cell sizes come from the fields.
            get { return new Vector3(Instance.SizeTileX, 1f, Instance.SizeTileZ); }
        }

        public static float MinCityCameraHeight { get { return Instance.m_MinCityCameraHeight; } }
        public static float CityBuildingGlowTime { get { return Instance.m_CityBuildingGlowTime; } }
        public static AnimationCurve CityBuildingGlowCurve { get { return Instance.m_CityBuildingGlowCurve; } }
        public static float CityBuildingBounceTime { get { return Instance.m_CityBuildingBounceTime; } }
        public static AnimationCurve CityBuildingBounceClip { get { return Instance.m_CityBuildingBounceClip; } }
        public static bool ShowGridOnlyOnDrag { get { return Instance.m_ShowGridOnlyOnDrag; } }
        public static int MaxTilesMineCanEngage { get { return Instance.m_MaxTilesMineCanEngage; } }
        public static int MinTileResourcesAmount { get { return Instance.m_MinTileResourcesAmount; } }
        public static int MaxResourceSacksPerMine { get { return Instance.m_MaxResourceSacksPerMine; } }
        public static float MineResourceDischargePeriod { get { return Instance.m_MineResourceDischargePeriod; } }
        /// <summary>
        /// The minutes are converted on each read, so the default of 60 gives a one hour boost.
        /// </summary>
        public static TimeSpan TavernBoostTime { get { return TimeSpan.FromMinutes(Instance.m_TavernBoostMinutes); } }
        public static TimeSpan MineBoostTime { get { return TimeSpan.FromMinutes(Instance.m_MineBoostMinutes); } }
        public static string ChampionsGraveCityPrefabResourcesPath { get { return Instance.m_ChampionsGraveCityPrefabResourcesPath; } }
        public static bool BypassBattleMapLeveling { get { return Instance.m_BypassBattleMapLeveling; } }
        public static float AutomaticRestartTimeInSeconds { get { return Instance.m_AutomaticRestartTimeInSeconds; } }
        public static int MaxReconnectAttempts { get { return Instance.m_MaxReconnectAttempts; } }
        public static NetworkSettings NetworkSettings { get { return Instance.m_NetworkSettings; } }
        public static ServerSettings ServerSettings { get { return Instance.m_ServerSettings; } }
    }
}
