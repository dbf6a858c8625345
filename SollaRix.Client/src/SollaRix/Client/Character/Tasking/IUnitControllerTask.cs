namespace SollaRix.Client.Character.Tasking
{
    /// <summary>
    /// Per-unit subsystem hosted by a UnitController: started with the unit's tasks, updated
    /// every frame and stopped when the tasks are cancelled.
    /// </summary>
    public interface IUnitControllerTask
    {
        void Start(UnitController unitController);
        void Update(UnitController unitController);
        void Stop(UnitController unitController);
    }
}
