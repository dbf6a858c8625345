/*
 * Leap ultimate that, once its tracked trajectory completes, spawns an expanding trigger sphere
 * where the unit stands and passes that sphere to each trap controller it touches as the
 * destroyer. Start only takes control, with an exclusive switch from Straight to
 * TrackingController, and prepares a hidden effect. OnControllerDone builds the sphere, shows the
 * effect and turns off the unit's capsule collider. The sphere's per-frame Update, wired through
 * the actor's UpdateAction, grows the radius and, at WaveRadius, tears everything down and turns
 * the collider back on. _actor, _actorCollider, _controller and _effect are shared across these
 * steps, so OnControllerDone relies on Start having run first.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class DestructiveLeapUltimate : UltimatesBase
    {
        #region Attributes
        private UltimateInfluenceActorSphere _actor;
        private SphereCollider _actorCollider;

        private UnitController _controller;
        private GameObject _effect;

        public GameObject EffectPrefab;

        public float WaveRadius = 10;
        public float CoolDownTime = 5;
        #endregion

        public DestructiveLeapUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        /// <summary>
        /// Refuses while cooling down, while already enabled, or when the tracking controller
        /// cannot run independently of the active one. A missing EffectPrefab throws instead of
        /// returning false.
        /// </summary>
        public override bool Start(UnitController controller)
        {
            if (IsCoolingDown|| !controller.IsIndependantFromActive(TrackingController)||Enabled)
            {
                return false;
            }

            if(EffectPrefab == null)
            {
                throw new System.Exception("DestructiveLeapUltimate: cant find effect prefab");
            }

            // The effect is instantiated once and reused by later leaps; it stays hidden until the
            // landing.
            if (_effect == null)
            {
                _effect = (GameObject)GameObject.Instantiate(EffectPrefab);
                _effect.transform.parent = GameMap.MapManager.Instance.MapTransform;
            }
            _effect.SetActive(false);
            _controller = controller;
            controller.BeginExclusiveController(controller.Straight, TrackingController);
            Enabled = true;


            return true;
        }

        protected override void Update()
        {
            // Grows by 0.1 per frame, not per second. With WaveRadius 10 and the 0.1 starting
            // radius, the sphere needs about 99 frames to reach full size.
            if (_actorCollider.radius < WaveRadius)
            {
                _actorCollider.radius += 0.1f;
                _actor.transform.position = _actor.transform.position;
            }
            else
            {
                // Final frame: restore the unit's collider that was disabled at landing, detach
                // both callbacks so the destroyed actor calls back no more, and drop the
                // reference.
                _controller.GetComponent<CapsuleCollider>().enabled = true;
                _actor.UpdateAction = () => { };
                _actor.OnCollision = (otherCollider) => { };
                _effect.SetActive(false);
                GameObject.Destroy(_actor.gameObject);
                _actor = null;
            }




        }

        private void OnCollision(Collider source)
        {

            // Only colliders carrying a trap controller are handled; each of their trap
            // controllers is told that the explosion sphere hit it.
            if (source.GetComponent<Mechanics.TrapControllers.TrapControllerBase>() != null)
            {
                var sourceTrapControllers = source.GetComponents<Mechanics.TrapControllers.TrapControllerBase>();
                foreach (Mechanics.TrapControllers.IDestructableTrap sourceFrap in sourceTrapControllers)
                {
                    if (sourceFrap != null)
                    {
                        sourceFrap.DestroyerCollisionEnter(_actor, source);
                    }
                }
            }

        }

        public override void OnControllerDone()
        {
            // Without a complete trajectory no explosion is spawned, but the cooldown below still
            // starts.
            if (TrackingController.Trajectory.IsComplete)
            {
                GameObject gameObject = new GameObject("Explosion");
                _actor = gameObject.AddComponent<UltimateInfluenceActorSphere>();
                _actor.UpdateAction = Update;
                _actor.OnCollision = OnCollision;

                gameObject.transform.position = _controller.transform.position;
                gameObject.transform.rotation = _controller.transform.rotation;



                // Starts at 0.1 as a trigger so Update can widen it each frame. The kinematic,
                // position-frozen, gravity-free body keeps it fixed at the landing point.
                _actorCollider = _actor.GetComponent<SphereCollider>();
                _actorCollider.radius = 0.1f;
                _actorCollider.isTrigger = true;



                _actor.rigidbody.mass = 1f;
                _actor.rigidbody.drag = 0f;
                _actor.rigidbody.angularDrag = 0.05f;
                _actor.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
                _actor.rigidbody.useGravity = false;
                _actor.rigidbody.isKinematic = true;
                _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
                _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

                _effect.transform.position = _actor.transform.position;
                _effect.transform.rotation = _actor.transform.rotation;
                _effect.SetActive(true);
                // The unit's own capsule collider stays off while the wave expands and comes back
                // only in Update's final branch.
                _controller.GetComponent<CapsuleCollider>().enabled = false;
                TrackingController.FinalizationPending = true;
            }

            SetCoolingDown(CoolDownTime);
        }
        #region Overrides
        #endregion

        #region Impplementation
        #endregion


    }
}
