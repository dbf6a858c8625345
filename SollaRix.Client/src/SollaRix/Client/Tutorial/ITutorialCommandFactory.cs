namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Builds the command a record describes.
    /// </summary>
    public interface ITutorialCommandFactory
    {
        ITutorialCommand CreateCommand(ICommandRecord record);
    }
}
