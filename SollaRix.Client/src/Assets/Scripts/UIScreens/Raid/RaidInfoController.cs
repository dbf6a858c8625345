/*
 * A bare MonoBehaviour for raid info that holds no fields and no logic beyond an empty
 * parameterless constructor.
 */
using UnityEngine;

namespace Assets.Scripts.UIScreens.Raid
{
    public sealed class RaidInfoController : MonoBehaviour
    {
        public RaidInfoController() { }
    }
}
