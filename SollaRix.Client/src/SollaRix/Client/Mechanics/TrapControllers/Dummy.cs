/*
 * Empty component that FloorminesTrapEffectSettings adds to its effect object to host coroutines.
 */
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers
{
    sealed class Dummy : MonoBehaviour
    {
    }
}
