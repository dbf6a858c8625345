namespace SollaRix.Client.Mechanics.TrapControllers
{
    /// <summary>
    /// The visual effect settings of a trap: set up once, switched on and off with the trap, and
    /// torn down with it.
    /// </summary>
    public interface ITrapVisualEffect
    {
        void Initialize(TrapControllerBase trapController);
        void Enable(TrapControllerBase trapController);
        void Disable(TrapControllerBase trapController);
        void Destroy();
    }
}
