/*
 * Holds the flame visual prefab and its mount point. Initialize instantiates the prefab as a child
 * of Parent at zero local offset and rotation and keeps it in GameObject. If either reference is
 * missing, it logs an error and creates nothing.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.Mechanics.TrapControllers.Flamethrower
{
    [Serializable]
    public sealed class FlamethrowerEffectSettings
    {
        public Transform Parent;
        public GameObject Prefab;

        [HideInInspector]
        public GameObject GameObject;

        public void Initialize( FlametowerTrapController controller )
        {
            if( this.Parent == null )
            {
                Debug.LogError( "FlamethrowerEffectSettings: Parent reference missing", controller );
                return;
            }

            if( this.Prefab == null )
            {
                Debug.LogError( "FlamethrowerEffectSettings: Prefab reference missing", controller );
                return;
            }
            // Each call makes a new copy and overwrites GameObject, and the controller calls this
            // on every ArmTrap.
            this.GameObject = (GameObject)UnityEngine.Object.Instantiate(this.Prefab);
            this.GameObject.transform.parent = this.Parent;
            this.GameObject.transform.localPosition = Vector3.zero;
            this.GameObject.transform.localRotation = Quaternion.identity;
        }
    }
}
