using SollaRix.Client.CityBuilder;
using SollaRix.Services;

namespace SollaRix.Client.GameStart
{
    /// <summary>
    /// Contains information about the start of the game
    /// if it is Editor mode(SingleScene).
    /// </summary>
    public sealed class EditorBehaviour : GameStartBehaviourBase
    {
        /// <summary>
        /// Editor start: Initialize gets true, and only the city builder runs. No network activity
        /// is started.
        /// </summary>
        public override void StartGame(GameLogic gameLogic)
        {
            CityBuilderController.Instance.Initialize(true);

            gameLogic.GameScreen = Screen.CityEditor;

            gameLogic.StartActivity(CityBuilderController.Instance);
        }

        public override void StartGameUI()
        {
            UI.GameUI.CityEditor.OpenScreen();
        }
    }
}
