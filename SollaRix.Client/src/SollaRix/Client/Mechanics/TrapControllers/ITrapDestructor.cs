using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
    /// <summary>
    /// Anything that can hit a trap: a champion, an ultimate's influence actor or a missile.
    /// </summary>
    public interface ITrapDestructor
    {
        /// <summary>
        /// The champion behind this destructor, or null when it is not a unit.
        /// </summary>
        IUnitTrapDestructor UnitTrapDestructor { get; }
        Action UpdateAction { get; set; }
        Action<Collider> OnCollision { get; set; }
        Transform Transform { get; }
    }
}
