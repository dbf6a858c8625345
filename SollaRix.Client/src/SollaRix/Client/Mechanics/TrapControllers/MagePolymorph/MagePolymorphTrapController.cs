/*
 * Fires pooled polymorph missiles from ShootTransform at a fixed interval while the trap is
 * shooting. It shuts the whole trap down when a missile hits a character or a destroyer touches
 * the trap. _misslesAll holds every missile ever created and _misslesFree the inactive ones
 * awaiting reuse. ShootCoroutine takes from the queue or instantiates, and OnMissleEploded returns
 * missiles to it. The _shooting flag both keeps the firing loop running and remembers across
 * disable and enable whether firing should resume; ArmTrap restarts firing after a hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SollaRix.Client.Mechanics.TrapControllers.MagePolymorph
{
    public sealed class MagePolymorphTrapController : TrapControllerBase
    {
        private const string ShootCoroutineName = "ShootCoroutine";

        public int Damage;
        public float ShootDistance;
        public float FireRate;
        public float MissleSpeed;
        public float SheepTime;

        public MagePolymorphMissleController MisslePrefab;
        public GameObject MageGameObject;
        public GameObject ExplotionGameObject;
        public Transform ShootTransform;
        public Collider TriggerCollider;

        /// <summary>
        /// Starts true so the first OnEnable begins firing without an explicit ArmTrap.
        /// </summary>
        private bool _shooting = true;

        /// <summary>
        /// Every missile this trap has instantiated, whether in flight or idle. DisarmTrap walks
        /// this list to recall the ones in flight.
        /// </summary>
        private readonly List<MagePolymorphMissleController> _misslesAll = new List<MagePolymorphMissleController>();
        /// <summary>
        /// Inactive missiles ready for the next shot. OnMissleEploded guards against enqueueing the
        /// same one twice.
        /// </summary>
        private readonly Queue<MagePolymorphMissleController> _misslesFree = new Queue<MagePolymorphMissleController>();

        private void Awake()
        {
            if (MisslePrefab==null)
            {
                Debug.LogError("MisslePrefab reference missing", gameObject);
            }
            if (ShootTransform==null)
            {
                Debug.LogError("ShootTransform reference missing", gameObject);
            }
            if (MageGameObject==null)
            {
                Debug.LogError("MageGameObject reference missing", gameObject);
            }
            if (ExplotionGameObject==null)
            {
                Debug.LogError("ExplotionGameObject reference missing", gameObject);
                return;
            }
            if (TriggerCollider==null)
            {
                TriggerCollider = collider;
                if (TriggerCollider == null)
                {
                    Debug.LogError("TriggerCollider reference missing", gameObject);
                }
            }
        }

        private void OnEnable()
        {
            if (MisslePrefab==null)
            {
                Debug.LogError("MisslePrefab reference missing", gameObject);
                return;
            }
            
            if (ShootTransform==null)
            {
                Debug.LogError("ShootTransform reference missing", gameObject);
                return;
            }
            
            if (TriggerCollider==null)
            {
                Debug.LogError("TriggerCollider reference missing", gameObject);
                return;
            }

            if (ExplotionGameObject==null)
            {
                Debug.LogError("ExplotionGameObject reference missing",gameObject);
                return;
            }

            if (_shooting)
            {
                StartShooting();
            }
        }

        /// <summary>
        /// DisarmTrap clears _shooting, so the previous value is restored afterwards. Otherwise a
        /// trap that was firing would stay silent after being re-enabled.
        /// </summary>
        private void OnDisable()
        {
            var wasShooting = _shooting;
            DisarmTrap();
            _shooting = wasShooting;
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        public override void ArmTrap()
        {
            if (MisslePrefab == null)
            {
                Debug.LogError("MisslePrefab reference missing", gameObject);
                return;
            }
            if (ShootTransform == null)
            {
                Debug.LogError("ShootTransform reference missing", gameObject);
                return;
            }
            if (MageGameObject == null)
            {
                Debug.LogError("MageGameObject reference missing", gameObject);
                return;
            }
            if (TriggerCollider == null)
            {
                Debug.LogError("TriggerCollider reference missing", gameObject);
                return;
            }
            StartShooting();
        }

        /// <summary>
        /// Stops firing, hides the mage and sends every missile back to the pool, including ones
        /// already idle, which OnMissleEploded tolerates.
        /// </summary>
        public void DisarmTrap()
        {
            StopShooting();
            foreach (var missle in _misslesAll)
            {
                if (missle!=null)
                {
                    OnMissleEploded(missle);
                }
            }
        }

        /// <summary>
        /// When the component or object is inactive, only the flag and the mage are set, and
        /// OnEnable starts the coroutine later. Stopping by name first keeps a single firing loop.
        /// </summary>
        public void StartShooting()
        {
            _shooting = true;
            MageGameObject.SetActive(true);
            if (enabled&&gameObject.activeInHierarchy)
            {
                StopCoroutine(ShootCoroutineName);
                StartCoroutine(ShootCoroutineName);
            }
        }

        public void StopShooting()
        {
            _shooting = false;
            MageGameObject.SetActive(false);
            StopCoroutine(ShootCoroutineName);
        }

        /// <summary>
        /// Each pass fires one missile and then waits FireRate seconds, so FireRate is the interval
        /// between shots: 0.5 gives two shots per second. The loop ends at the first check after
        /// _shooting turns false, and StopShooting also stops it by name.
        /// </summary>
        private IEnumerator ShootCoroutine()
        {
            while (_shooting)
            {
                MagePolymorphMissleController missleController;
                if (_misslesFree.Count > 0)
                {
                    missleController = _misslesFree.Dequeue();
                }
                else
                {
                    // A new missile is parented to ShootTransform and wired to this trap's
                    // callbacks once. Pooled missiles keep their callbacks and only receive fresh
                    // flight settings below.
                    missleController = (MagePolymorphMissleController)Instantiate(MisslePrefab, ShootTransform.position, Quaternion.identity);
                    missleController.transform.parent = ShootTransform;
                    missleController.Eploded = OnMissleEploded;
                    missleController.CharacterHit = OnMissleCharacterHit;
                    _misslesAll.Add(missleController);
                }
                missleController.TrapController = this;
                // The direction is sampled at fire time, so each missile keeps the heading the
                // shooter had when it left.
                missleController.ShotDirection = ShootTransform.forward;
                missleController.Speed = MissleSpeed;
                missleController.ShotDistance = ShootDistance;
                missleController.Shoot();
                yield return new WaitForSeconds(FireRate);
            }
        }

        /// <summary>
        /// A single hit recalls this missile and then disarms the entire trap, so no further shots
        /// are fired until ArmTrap or StartShooting is called.
        /// </summary>
        private void OnMissleCharacterHit(MagePolymorphMissleController missleController)
        {
            OnMissleEploded(missleController);
            DisarmTrap();
        }

        private void OnMissleEploded(MagePolymorphMissleController missleController)
        {
            missleController.gameObject.SetActive(false);
            // Moves the idle missile back to the muzzle; its parent stays wherever its flight
            // ended.
            missleController.transform.position = ShootTransform.position;
            // Without this check, DisarmTrap would enqueue idle missiles a second time, and one
            // missile could be handed out for two shots.
            if (!_misslesFree.Contains(missleController))
            {
                _misslesFree.Enqueue(missleController);
            }
        }

        /// <summary>
        /// Any destroyer contact disarms the trap, whatever its type.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor trap, Collider source)
        {
            DisarmTrap();
            _shooting = false;
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }
    }
}
