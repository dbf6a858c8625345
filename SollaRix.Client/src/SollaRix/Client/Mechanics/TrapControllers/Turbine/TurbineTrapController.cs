/*
 * Shapes a turbine trap's air stream and removes the turbine once any destructor reaches it. Awake
 * finds the particle system (the field, then its own object, then its children) and makes sure a
 * BoxCollider exists, adding a trigger box if none is found. ArmTrap measures the stream in tiles,
 * shortens it at a TrapMissleObstacle, fits the collider and the particle lifetime to that length,
 * and activates the object. On entry the trap is marked destroyed and deactivated. OnEnable then
 * keeps it inactive until ArmTrap clears the flag.
 */
namespace SollaRix.Client.Mechanics.TrapControllers.Turbine
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

#region UnityEngine

    using UnityEngine;

#endregion UnityEngine

    /// <summary>
    /// Turbine trap controller.
    /// </summary>
    public sealed class TurbineTrapController : TrapControllerBase
    {
        #region public constants
        #endregion

        #region public fields
        /// <summary>
        /// The stream length is counted in tiles and converted to world units with
        /// GameConst.SizeTileVector.z in ArmTrap.
        /// </summary>
        public int AirFlowLength;
        public float AirFlowSpeed;

        public Transform AirFlowOriginTransform;
        public ParticleSystem AirFlowParticleSystem;

        public int VaneDamage;
        public float VaneSpeed;
        #endregion

        #region private constants
        /// <summary>
        /// OnDisable passes this name to StopCoroutine(string).
        /// </summary>
        private const string CoroutineName = "TurbineTrapEffectCoroutine";
        #endregion

        #region private fields
        private BoxCollider _collider;
        /// <summary>
        /// The flag is set when a destructor enters and cleared only in ArmTrap, just before
        /// reactivation.
        /// </summary>
        private bool _destroyed;
        #endregion

        #region public constructors
        #endregion

        #region public methods

        void Awake()
        {
            if (!AirFlowOriginTransform)
            {
                Debug.LogError("AirFlowOriginTransform reference missong", gameObject);
            }

            if (!AirFlowParticleSystem)
            {
                AirFlowParticleSystem = GetComponent<ParticleSystem>();
                if (!AirFlowParticleSystem)
                {
                    AirFlowParticleSystem = GetComponentInChildren<ParticleSystem>();
                    if (!AirFlowParticleSystem)
                    {
                        Debug.LogError("AirFlowParticleSystem reference missong", gameObject);
                    }
                }
            }

            // If the object has no collider, or has one that is not a BoxCollider, the cast gives
            // null and a new trigger BoxCollider is added.
            _collider = collider as BoxCollider;
            if (_collider == null)
            {
                _collider = gameObject.AddComponent<BoxCollider>();
                _collider.isTrigger = true;
            }
        }

        void OnEnable()
        {
            // Disable when destroyed
            if (_destroyed)
            {
                // Deactivating inside OnEnable keeps a destroyed turbine hidden if something else
                // reactivates it.
                gameObject.SetActive(false);
            }
        }

        void OnDisable()
        {
            StopCoroutine(CoroutineName);
        }

        /// <summary>
        /// Arms the trap.
        /// </summary>
        public override void ArmTrap()
        {
            Vector3 sizeOfTile = GameConst.SizeTileVector;
            // The stream length is AirFlowLength tiles plus half a tile, minus the origin's
            // distance from its local zero. For example, 3 tiles with a tile z of 2 and an origin
            // at local distance 0.5 give 6 + (1 - 0.5) = 6.5.
            float flowLength = AirFlowLength * sizeOfTile.z + (sizeOfTile.z / 2.0F -  Vector3.Distance(Vector3.zero, AirFlowOriginTransform.localPosition));

            Vector3 origin = AirFlowOriginTransform.position;
            Vector3 direction = AirFlowOriginTransform.forward;

            var hits = Physics.RaycastAll(origin, direction, flowLength);
            Debug.DrawRay(origin, direction, Color.red);
            if (null != hits)
            {
                // The first hit in the array carrying TrapMissleObstacle clips the stream to the
                // distance to its hit point, and the loop stops there.
                for (int i = 0; i < hits.Length; ++i)
                {
                    RaycastHit hit = hits[i];
                    var obstacle = hit.transform.GetComponent<TrapMissleObstacle>();
                    if (obstacle)
                    {
                        flowLength = Vector3.Distance(AirFlowOriginTransform.position, hit.point);
                        break;
                    }
                }
            }
            
            // collEnd is the stream origin and collStart its far end.
            var collEnd = origin;
            var collStart = origin + AirFlowOriginTransform.forward * flowLength;

            var collLength = Vector3.Distance(collEnd, collStart);

            // Both ends are converted into the trap's local space, because a BoxCollider's center
            // and size are local values.
            var localEnd = transform.InverseTransformPoint(collEnd);
            var localStart = transform.InverseTransformPoint(collStart);

            // Only x and z are set, to the stream's midpoint in the trap's local space, so the
            // centre's y stays 0.
            _collider.center = new Vector3
            {
                x = (localEnd.x + localStart.x) / 2.0F,
                z = (localEnd.z + localStart.z) / 2.0F,
            };

            // The size is taken from the local-space difference, so the box follows the
            // trap's own axes.
            _collider.size = new Vector3 { 
                x = Mathf.Abs(localStart.x - localEnd.x),
                y = sizeOfTile.y, 
                z = Mathf.Abs(localStart.z - localEnd.z)
            };

            // The lifetime is the stream length over the speed, so particles last about as long as
            // it takes to cross the stream. For example, 6.5 / 13 gives 0.5 s.
            AirFlowParticleSystem.startSpeed = AirFlowSpeed;
            AirFlowParticleSystem.startLifetime = collLength / AirFlowSpeed;

            // The flag is cleared before SetActive, so OnEnable does not immediately deactivate
            // the object again.
            _destroyed = false;
            gameObject.SetActive(true);
        }

        #endregion

        #region protected methods

        private IEnumerator TurbineTrapEffectCoroutine()
        {
            yield break;
        }

        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionEnter"/>
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (null != destroyer)
            {
                UnitController humanController = destroyer as UnitController;
                if (humanController != null)
                {
                }
            }

            // Any entry, including one with a null destructor, destroys the turbine. Deactivation
            // then triggers OnDisable, which stops the named coroutine.
            _destroyed = true;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// <see cref="TrapControllerBase.DestroyerCollisionExit"/>
        /// </summary>
        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            if (null != destroyer)
            {
                UnitController humanController = destroyer as UnitController;
                if (humanController != null)
                {
                }
            }
        }
        #endregion
    }
}
