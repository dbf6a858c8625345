/*
 * Gathers the scene controllers, network scenarios, screens and services that a tutorial command
 * may drive behind one interface, so commands reach them through the object they are built with.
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

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// The game's parts that tutorial commands work on; every command gets it in its constructor.
    /// </summary>
    public interface ITutorialCommandLinks
    {
        /// <summary>
        /// TutorialMarkerComponent builds these keys from hierarchy path, type name and index; a
        /// record's TargetObjectHash is looked up here.
        /// </summary>
        IMarkerStaticLibrary MarkerLibrary { get; }

        /// <summary>
        /// Commands use this overlay to block input, show the hero's message and point arrows; the
        /// hero's moves report back through HeroMovementDone.
        /// </summary>
        ITutorialScreenController TutorialScreen { get; }

        RaidController RaidController { get; }

        GameConst GameConst { get; }

        Assets.Scripts.UIScreens.BattleMap.BattleMapController BattleMapController { get; }

        CharacterManager CharacterManager { get; }

        DefaultInputHandlingPolicy DefaultInputHandlingPolicy { get; }

        PlayerMapLoader PlayerMapLoader { get; }

        CameraController CameraController { get; }

        EditController EditController { get; }

        BuildingProcessScenario BuildingProcessScenario { get; }

        Assets.Scripts.UIControllers.CloudsController CloudsController { get; }

        MapManager MapManager { get; }

        CityBuilderController CityBuilderController { get; }

        PlayerIdentityScenario PlayerIdentityScenario { get; }

        PveMapsScenario PveMapsScenario { get; }

        NetworkLogic NetworkLogic { get; }

        Assets.Scripts.UIControllers.MapController MapController { get; }

        GameLogic GameLogic { get; }

        Assets.Scripts.UIScreens.Builder.Shop.ShopController ShopController { get; }

        RaidScreen RaidScreen { get; }

        VictoryDefeatPanelController VictoryDefeatPanelController { get; }

        ObjectsDragController ObjectsDragController { get; }

        TavernsManager TavernsManager { get; }

        /// <summary>
        /// This is the same table the tutorial's run reads from, so a command that takes records
        /// here with mainFlow false removes them from that run.
        /// </summary>
        ITutorialTable TutorialTable { get; }

        IStatistics Statistics { get; }

        /// <summary>
        /// ProcessPushNotificationDialog asks the player about push notifications.
        /// </summary>
        IPushNotificationsController PushNotificationsController { get; }
    }
}
