/*
 * Starts a normal play session. It initializes the city builder with false and sets the loading
 * screen. It then starts the network activity, the city builder activity and, only when GameConst
 * enables it, the tutorial. The UI step initializes the lost-connection screen when it exists and
 * opens the player castle screen.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network;
using SollaRix.Services;

namespace SollaRix.Client.GameStart
{
    /// <summary>
    /// Contains information about the start of the game
    /// if it is a Normal mode(Game).
    /// </summary>
    public sealed class GameBehaviour : GameStartBehaviourBase
    {
        public override void StartGame(GameLogic gameLogic)
        {
            CityBuilderController.Instance.Initialize(false);

            gameLogic.GameScreen = Screen.Loading;

            gameLogic.StartActivity(NetworkLogic.Instance);
            gameLogic.StartActivity(CityBuilderController.Instance);
            if (GameConst.Instance.m_TutorialEnabled)
                gameLogic.StartActivity(new Tutorial.TutorialActivity(GameLogic.Instance, NetworkLogic.Instance));
        }

        public override void StartGameUI()
        {
            if (UI.GameUI.LostServerConnectionScreen != null)
                UI.GameUI.LostServerConnectionScreen.Initialize();

            UI.GameUI.PlayerCastle.OpenScreen();
        }
    }
}
