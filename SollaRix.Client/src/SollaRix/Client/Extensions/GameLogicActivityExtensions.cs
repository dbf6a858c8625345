namespace SollaRix.Client.Extensions
{
    /// <summary>
    /// Расширяющий класс для активностей игровой логики.
    /// </summary>
    public static class GameLogicActivityExtensions
    {
        /// <summary>
        /// Старт активности игровой логики.
        /// </summary>
        /// <param name="activity">Активность.</param>
        public static bool StartExecution(this IGameLogicActivity activity)
        {
            // Returns false instead of throwing when there is no activity or no GameLogic
            // instance, for example while the game is shutting down.
            if (activity == null || GameLogic.Instance == null)
            {
                return false;
            }

            GameLogic.Instance.StartActivity(activity);
            return true;
        }

        /// <summary>
        /// Остановка активности игровой логики.
        /// </summary>
        /// <param name="activity">Активность.</param>
        public static bool StopExecution(this IGameLogicActivity activity)
        {
            if (activity == null || GameLogic.Instance == null)
            {
                return false;
            }

            GameLogic.Instance.StopActivity(activity);
            return true;
        }
    }
}
