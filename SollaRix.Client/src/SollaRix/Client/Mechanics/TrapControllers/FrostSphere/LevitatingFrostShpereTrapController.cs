/*
 * Configures a frost sphere that moves vertically between MaxHeight and MinHeight at its own
 * starting x and z, and forwards arming to the sphere; the sphere handles collisions itself.
 */
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.FrostSphere
{
    public sealed class LevitatingFrostShpereTrapController : FrostSphereTrapControllerBase
    {
        #region Fields

        //
        // General
        //
        public float MinHeight;

        public float MaxHeight;

        #endregion


        #region MonoBehaviour callbacks

        /// <summary>
        /// Setup all links and params
        /// </summary>
        private void Awake()
        {
            if (!Sphere)
            {
                Debug.LogError("Sphere reference missing", gameObject);
                return;
            }

            var pos = Sphere.transform.localPosition;

            // Each pass starts at MaxHeight and first heads to MinHeight. For example, MaxHeight 3
            // and MinHeight 1 give a start y of 3 and a first target y of 1.
            Sphere.StartLocalPosition = new Vector3(pos.x, MaxHeight, pos.z);
            Sphere.EndLocalPosition = new Vector3(pos.x, MinHeight, pos.z);
            // This gives the sphere its source for damage, speed, pause, tolerance and freeze
            // values.
            Sphere.TrapController = this;
        }

        #endregion


        #region TrapControllerBase overriden methods

        /// <summary>
        /// Arm trap by restarting movement coroutine
        /// </summary>
        public override void ArmTrap()
        {
            // Without a sphere, arming only logs.
            if (Sphere)
            {
                Sphere.ArmTrap();
            }
            else
            {
                Debug.LogError("Sphere reference missing", gameObject);
            }
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            // Nothing here
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            // Nothing here
        }

        #endregion
    }
}
