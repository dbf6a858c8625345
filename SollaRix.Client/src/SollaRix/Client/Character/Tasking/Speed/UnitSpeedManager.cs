/*
 * Acts as a unit controller task whose Start, Update and Stop do nothing. ModulateSpeed accepts a
 * speed modifier and a time that defaults to -1, and its body performs no work.
 */
using System;

using Object=UnityEngine.Object;

namespace SollaRix.Client.Character.Tasking.Speed
{
    public sealed class UnitSpeedManager:IUnitControllerTask
    {
        #region TASK ---- METHODS

        void IUnitControllerTask.Start(UnitController unitController)
        {
        }
        void IUnitControllerTask.Update(UnitController unitController)
        {
        }
        void IUnitControllerTask.Stop(UnitController unitController)
        {
        }

        #endregion

        public void ModulateSpeed(float speedMod,float time=-1)
        {
            
        }
    }

}
