/*
 * Forwards each unit controller task call to an optional public delegate and does nothing for any
 * delegate left null, so a task can be assembled from lambdas. The public fields share their names
 * with the explicitly implemented interface methods.
 */
using System;

namespace SollaRix.Client.Character.Tasking
{
    public sealed class RelayUnitControllerTask:IUnitControllerTask
    {
        public Action<UnitController> Start;
        public Action<UnitController> Update;
        public Action<UnitController> Stop;

        #region TASK ---- METHODS

        void IUnitControllerTask.Start(UnitController unitController)
        {
            // Each callback receives the same controller that the task owner passed in.
            if(Start!=null) Start(unitController);
        }
        void IUnitControllerTask.Update(UnitController unitController)
        {
            if(Update!=null) Update(unitController);
        }
        void IUnitControllerTask.Stop(UnitController unitController)
        {
            if(Stop!=null) Stop(unitController);
        }

        #endregion

    }
}
