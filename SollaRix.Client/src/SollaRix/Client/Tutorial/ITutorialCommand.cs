namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// One step of the tutorial. Execute is called every frame until IsDone; Undo rolls back what
    /// Execute did, for the commands that are Undonable.
    /// </summary>
    public interface ITutorialCommand
    {
        bool IsDone { get; }

        bool Undonable { get; set; }

        void Execute();

        void Undo();
    }
}
