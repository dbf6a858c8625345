namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Gives the tutorial table, ready to run from the player's saved tutorial pointer.
    /// </summary>
    public interface ICommandTableProvider
    {
        ITutorialTable GetTable(int pointer);
    }
}
