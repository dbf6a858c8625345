namespace SollaRix.Client.UIScreens.Raid
{
    /// <summary>
    /// The slots of the raid health bar for the champion now running: how many there are and how
    /// much health each holds. The raid screen sets them when a run starts, before the bar is
    /// rebuilt.
    /// </summary>
    public sealed class HealthManager
    {
        private static readonly HealthManager _instance = new HealthManager();

        public static HealthManager Instance
        {
            get { return _instance; }
        }

        public int HealthItemsNumber;
        public int ItemHealthAmount;

        private HealthManager()
        {
        }
    }
}
