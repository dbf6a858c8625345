using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
    /// <summary>
    /// A trap, or a part of one, that reacts when a destructor enters or leaves its collider.
    /// </summary>
    public interface IDestructableTrap
    {
        int CatalogId { get; }
        void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source);
        void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source);
    }
}
