/*
 * Gives tutorial commands one object through which they reach the marker library, the tutorial
 * table, the tutorial screen and many game singletons and UI controllers. Only the library, the
 * table and the tutorial screen are stored, in the constructor. Every other member reads a static
 * instance or a GameUI property each time it is called, so it returns whatever object is current
 * at that moment. All members are explicit interface implementations, so callers must hold an
 * ITutorialCommandLinks reference to use them.
 */
using SollaRix.Client.Analytics;
using SollaRix.Client.Camera;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Taverns;
using SollaRix.Client.Mechanics.Raid;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.PushNotifications;
using SollaRix.Client.Tutorial.UI;
using SollaRix.Client.UI;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class TutorialCommandLinks
        : ITutorialCommandLinks
    {
        /// <summary>
        /// Key under which the tutorial screen's marker object is registered in the library's
        /// GameObjectMarkers. It must match the registered key exactly for the constructor's lookup
        /// to find it.
        /// </summary>
        private const string TutorialScreenHaskKey = "UI Root/TutorialScreenSollaRix.Client.Tutorial.TutorialMarkerComponent1";

        /// <summary>
        /// Resolved once in the constructor and never refreshed, unlike the singleton-backed
        /// members below.
        /// </summary>
        private readonly ITutorialScreenController _component;
        private readonly ITutorialTable _table;
        private readonly IMarkerStaticLibrary _library;

        /// <summary>
        /// The library must already hold the tutorial screen marker when this runs, because the
        /// lookup happens here and not lazily.
        /// </summary>
        public TutorialCommandLinks(IMarkerStaticLibrary library, ITutorialTable table)
        {
            // The "as" cast gives null if the marker is not a Component. The GetComponent call on
            // the next line then throws, so construction fails.
            var gameObject = library.GameObjectMarkers[TutorialScreenHaskKey] as Component;
            // Looks up TutorialScreenController on the marker's GameObject and stores it as the
            // interface type. If the object has no such component, the field holds whatever
            // GetComponent returns for a missing component.
            _component = gameObject.GetComponent<TutorialScreenController>();

            _table = table;
            _library = library;
        }

        #region Implementation of ITutorialCommandLinks

        /// <summary>
        /// Gives back the same library passed to the constructor, so commands can look up further
        /// markers by key.
        /// </summary>
        IMarkerStaticLibrary ITutorialCommandLinks.MarkerLibrary
        {
            get { return _library; }
        }

        ITutorialScreenController ITutorialCommandLinks.TutorialScreen
        {
            get { return _component; }
        }

        RaidController ITutorialCommandLinks.RaidController
        {
            // Read on every access rather than cached, so a replaced or not-yet-created singleton
            // shows up as such to the caller.
            get { return RaidController.Instance; }
        }

        GameConst ITutorialCommandLinks.GameConst
        {
            get { return GameConst.Instance; }
        }

        Assets.Scripts.UIScreens.BattleMap.BattleMapController ITutorialCommandLinks.BattleMapController
        {
            // The UI-backed members read GameUI's static properties on each call, the same way the
            // singleton members do.
            get { return GameUI.BattleMapScreen; }
        }

        CharacterManager ITutorialCommandLinks.CharacterManager
        {
            get { return CharacterManager.Instance; }
        }

        DefaultInputHandlingPolicy ITutorialCommandLinks.DefaultInputHandlingPolicy
        {
            get { return DefaultInputHandlingPolicy.Instance; }
        }

        PlayerMapLoader ITutorialCommandLinks.PlayerMapLoader
        {
            get { return PlayerMapLoader.Instance; }
        }

        CameraController ITutorialCommandLinks.CameraController
        {
            get { return CameraController.Instance; }
        }

        EditController ITutorialCommandLinks.EditController
        {
            get { return EditController.Instance; }
        }

        BuildingProcessScenario ITutorialCommandLinks.BuildingProcessScenario
        {
            get { return BuildingProcessScenario.Instance; }
        }

        Assets.Scripts.UIControllers.CloudsController ITutorialCommandLinks.CloudsController
        {
            get { return GameUI.CloudsController; }
        }

        MapManager ITutorialCommandLinks.MapManager
        {
            get { return MapManager.Instance; }
        }

        CityBuilderController ITutorialCommandLinks.CityBuilderController
        {
            get { return CityBuilderController.Instance; }
        }

        PlayerIdentityScenario ITutorialCommandLinks.PlayerIdentityScenario
        {
            get { return PlayerIdentityScenario.Instance; }
        }

        PveMapsScenario ITutorialCommandLinks.PveMapsScenario
        {
            get { return PveMapsScenario.Instance; }
        }

        NetworkLogic ITutorialCommandLinks.NetworkLogic
        {
            get { return NetworkLogic.Instance; }
        }

        Assets.Scripts.UIControllers.MapController ITutorialCommandLinks.MapController
        {
            get { return GameUI.MapController; }
        }

        GameLogic ITutorialCommandLinks.GameLogic
        {
            get { return GameLogic.Instance; }
        }

        Assets.Scripts.UIScreens.Builder.Shop.ShopController ITutorialCommandLinks.ShopController
        {
            get { return GameUI.ShopController; }
        }

        RaidScreen ITutorialCommandLinks.RaidScreen
        {
            get { return GameUI.RaidScreen; }
        }

        VictoryDefeatPanelController ITutorialCommandLinks.VictoryDefeatPanelController
        {
            get { return GameUI.VictoryDefeatPanelController; }
        }

        ObjectsDragController ITutorialCommandLinks.ObjectsDragController
        {
            get { return ObjectsDragController.Instance; }
        }

        TavernsManager ITutorialCommandLinks.TavernsManager
        {
            get { return TavernsManager.Instance; }
        }

        /// <summary>
        /// Gives back the table passed to the constructor, unchanged.
        /// </summary>
        ITutorialTable ITutorialCommandLinks.TutorialTable
        {
            get { return _table; }
        }

        SollaRix.Client.Analytics.IStatistics ITutorialCommandLinks.Statistics
        {
            // Fully qualified because the interface names the type with its full namespace path.
            get { return Analytics.Statistics.Instance; }
        }

        IPushNotificationsController ITutorialCommandLinks.PushNotificationsController
        {
            // Reached through the generic MonoSingleton accessor instead of a static Instance on
            // the service, and returned as the IPushNotificationsController interface.
            get { return MonoSingleton<PushNotificationsService>.Instance; }
        }

        #endregion
    }
}
