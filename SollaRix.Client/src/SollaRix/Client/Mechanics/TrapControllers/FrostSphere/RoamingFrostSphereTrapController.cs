/*
 * Configures a frost sphere that roams along the trap's forward axis across about three tiles
 * centred on its placed position, and forwards arming to the sphere.
 */
using SollaRix.Client.Mechanics.TrapEffects;
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.FrostSphere
{ 
    public sealed class RoamingFrostSphereTrapController : FrostSphereTrapControllerBase
    {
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

            // Resolve local directions
            var localForward = transform.forward;
            var localScale = GameConst.SizeTileVector;

            // Calculate actual offsets in local coords
            var localStart = Sphere.transform.localPosition;
            // The sphere's collider must be a SphereCollider. The radius read is the collider's
            // own local radius.
            var radius = (Sphere.collider as SphereCollider).radius;
            // Each endpoint sits 1.5 tiles from the placed position, pulled in by the radius so
            // the sphere's edge stays inside that span. For example, tile vector (2,1,2), forward
            // (0,0,1) and radius 0.5 give offsets of +2.5 and -2.5 on z.
            Sphere.StartLocalPosition = localStart + Vector3.Scale(localScale * 1.5f, localForward) - radius * localForward;
            Sphere.EndLocalPosition = localStart - Vector3.Scale(localScale * 1.5f, localForward) + radius * localForward;
            Sphere.TrapController = this;
        }


        #region TrapControllerBase overriden methods

        /// <summary>
        /// Arm trap by restarting movement coroutine
        /// </summary>
        public override void ArmTrap()
        {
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
