/*
 * Forwards trap collision calls to two assignable delegates so another component can handle hits
 * on the missile; both default to no-ops, so invoking them needs no null check.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Discthrower
{
    public class DiscthrowerMissileCollisionNotifier : MonoBehaviour, IDestructableTrap
    {
        #region Properties
        public Action<ITrapDestructor, Collider> CollisionEnter = (d, c) => { };
        public Action<ITrapDestructor, Collider> CollisionExit = (d, c) => { };

        public int CatalogId { get; set; }
        #endregion

        #region PublicFields
        public void DestroyerCollisionEnter(ITrapDestructor destructor, Collider source)
        {
            CollisionEnter(destructor, source);
        }

        public void DestroyerCollisionExit(ITrapDestructor destructor, Collider source)
        {
            CollisionExit(destructor, source);
        }
        #endregion
    }
}
