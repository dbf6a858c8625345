using System;

namespace SollaRix.Client.Character.Tasking.Effects
{
    /// <summary>
    /// An effect applied to a unit by UnitEffectsManager; it raises Elapsed when it has run its
    /// course.
    /// </summary>
    public interface IUnitEffect
    {
        event Action<IUnitEffect> Elapsed;

        void Activate(UnitController unitController);
        void Update(UnitController unitController);
        void Interrupt(UnitController unitController);
    }
}
