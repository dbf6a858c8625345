/*
 * Raises Triggered when a collider entering this object's trigger carries an ITrapDestructor whose
 * UnitTrapDestructor is set. CommandWaitForColliderEnter subscribes to this event to finish a
 * tutorial step.
 */
namespace SollaRix.Client.Tutorial
{
    using System;
    using System.Linq;
    using Extensions;
    using Mechanics.TrapControllers;
    using SollaRix.Extensions;

    using UnityEngine;

    public sealed class ColliderTriggerListenerComponent : MonoBehaviour
    {
        /// <summary>
        /// Starts with an empty handler, so the event always has at least one subscriber.
        /// </summary>
        public event Action Triggered = () => { };

        private void Awake()
        {
        }

        private void OnTriggerEnter(Collider col)
        {
            // Only the first ITrapDestructor found on the entering object is checked.
            var det = col.gameObject.GetObjectComponents<ITrapDestructor>().FirstOrDefault();
            if (det != null && det.UnitTrapDestructor!=null)
            {
                Triggered.SafeInvoke();
            }
        }
    }
}
