using SollaRix.Client.GameStart;
using UnityEngine;

namespace SollaRix.Client.GameStart
{
    /// <summary>
    /// Container class strategy pattern.
    /// </summary>
    public abstract class GameStartBehaviourBase : ScriptableObject
    {
        /// <summary>
        /// Default(normal) game startup mode.
        /// </summary>
        /// <returns> GameBehaviour instance.</returns>
        public static GameStartBehaviourBase GetDefault()
        {
            // Each call returns a new GameBehaviour.
            return CreateInstance<GameBehaviour>();
        }

        /// <summary>
        /// Logic of the game start
        /// </summary>
        /// <param name="gameLogic"></param>
        public abstract void StartGame(GameLogic gameLogic);

        /// <summary>
        /// UI depending  on the type of startup
        /// </summary>
        public abstract void StartGameUI();

    }
}
