using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
    /// <summary>
    /// The champion side of a destructor: what traps and their missiles may do to the unit.
    /// </summary>
    public interface IUnitTrapDestructor
    {
        /// <summary>
        /// Returns true when the unit's health changed.
        /// </summary>
        bool UpdateHealth(float delta, IDestructableTrap incident);
        void EnableBallistaDamageEffect(Vector3 hitPosition);
        void EnableElectroshockEffect(float damage, float fadeIn, float fadeOut);
        bool IsInvisibleNow();
        /// <summary>
        /// False while the unit is invincible.
        /// </summary>
        bool CanUpdateHelath { get; }
    }
}
