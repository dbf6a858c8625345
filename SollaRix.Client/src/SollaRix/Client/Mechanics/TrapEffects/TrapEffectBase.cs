/*
 * Base for trap effects. The IUnitEffect calls are implemented explicitly and forwarded to
 * protected abstract methods, and Elapsed handlers are kept in a list that subclasses fire through
 * OnElapsed. EffectTime is the shared duration field that each effect reads or sets.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Character.Tasking;
using SollaRix.Client.Character.Tasking.Effects;

namespace SollaRix.Client.Mechanics.TrapEffects
{
    public abstract class TrapEffectBase : IUnitEffect
    {
        public float EffectTime;
        private readonly List<Action<IUnitEffect>> _elapsedActions = new List<Action<IUnitEffect>>();

        /// <summary>
        /// Backed by a list, so adding the same handler twice runs it twice, and remove takes out
        /// one occurrence.
        /// </summary>
        public event Action<IUnitEffect> Elapsed
        {
            add { _elapsedActions.Add(value); }
            remove { _elapsedActions.Remove(value); }
        }

        void IUnitEffect.Activate(UnitController unitController)
        {
            Activate(unitController);
        }

        void IUnitEffect.Update(UnitController unitController)
        {
            Update(unitController);
        }

        void IUnitEffect.Interrupt(UnitController unitController)
        {
            Interrupt(unitController);
        }

        protected abstract void Activate(UnitController unitController);

        protected abstract void Update(UnitController unitController);

        protected abstract void Interrupt(UnitController unitController);

        protected void OnElapsed(IUnitEffect effect)
        {
            // The list is copied once, so handlers added during the call do not run. A handler that
            // removes itself during the call does not change which entries this run visits.
            var actions = _elapsedActions.ToArray();
            var n = actions.Length;
            for (var m = 0; m < n; m++)
            {
                var action = actions[m];
                // Null entries are skipped.
                if (action != null) action(effect);
            }
        }
    }
}
