/*
 * Moves a frost sphere back and forth between two local positions, and when a unit touches it,
 * freezes that unit and hides the sphere. The owning FrostSphereTrapControllerBase supplies the
 * endpoints, the movement settings and the freeze parameters through the TrapController link.
 * Movement runs as a coroutine that OnEnable and OnDisable start and stop by name, so enabling the
 * object is what starts the motion. The _exploded flag keeps a hit sphere hidden until ArmTrap
 * clears it and restarts a pass from StartLocalPosition.
 */
using System.Collections;
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.FrostSphere
{
    public sealed class FrostSphereController : TrapMissileControllerBase
    {
        #region Fields

        //
        // Internal data
        //

        private const string CoroutineName = "FrostSphereMovementCoroutine";

        //
        // Links
        //

        // Trap container reference
        public FrostSphereTrapControllerBase TrapController; 

        // Sphere local coords
        [HideInInspector]
        public Vector3 StartLocalPosition;

        /// <summary>
        /// The owning trap controller's Awake writes both endpoints, and the coroutine reads them
        /// again on every pass.
        /// </summary>
        [HideInInspector]
        public Vector3 EndLocalPosition;

        // State
        private bool _exploded;

        #endregion


        #region MonoBehavour callbacks

        /// <summary>
        /// This only logs. The owning trap's Awake may also assign TrapController, and both the
        /// collision handler and the coroutine dereference it.
        /// </summary>
        private void Awake()
        {
            if (!TrapController)
            {
                Debug.LogError("TrapController reference missing", gameObject);
            }
        }

        /// <summary>
        /// Main trigger to make sphere move
        /// </summary>
        private void OnEnable()
        {
            // An exploded sphere stays hidden even when it or a parent is enabled again.
            gameObject.SetActive(!_exploded);

            if (!_exploded)
            {
                // Starting by name lets OnDisable and ArmTrap stop it with StopCoroutine(string).
                // The string must match the iterator method's name exactly.
                StartCoroutine(CoroutineName);
            }
        }

        /// <summary>
        /// Main trigger to stop sphere
        /// </summary>
        private void OnDisable()
        {
            // Disabling the object halts movement mid-pass, including when the hit in
            // DestroyerCollisionEnter disables it.
            StopCoroutine(CoroutineName);
        }

        #endregion


        #region TrapControllerBase overriden methods

        /// <summary>
        /// Arm trap by restarting animation processor
        /// </summary>
        public override void ArmTrap()
        {
            // A new movement pass always restarts from StartLocalPosition; a hidden sphere object
            // is re-activated here and starts moving from OnEnable.
            _exploded = false;
            // Stopping first keeps two movement passes from running at once.
            StopCoroutine(CoroutineName);
            // An inactive object starts the pass through OnEnable when activated. If the object is
            // active but a parent is inactive, nothing starts until OnEnable fires later.
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
            else if (gameObject.activeInHierarchy)
                StartCoroutine(CoroutineName);
        }

        /// <summary>
        /// NOT USED
        /// </summary>
        /// <param name="launcher"></param>
        public override void Shoot(Transform launcher)
        {
            // Nothing here
        }

        /// <summary>
        /// Only UnitController destroyers are affected; any other destroyer passes through with no
        /// effect.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var target = destroyer as UnitController;
                if (target != null)
                {
                    // Fire damage
                    target.SpeedRegulator.UpdateHealth(-TrapController.Damage, this);

                    // Disable burn effect if any
                    target.Effects.Discard<global::SollaRix.Client.Mechanics.TrapEffects.General.BurningEffect>();

                    // Setup and add freeze effect
                    var freezing = target.Effects.Create<global::SollaRix.Client.Mechanics.TrapEffects.General.FreezeEffect>(true);
                    // The freeze duration and the unfreeze damage come from the owning trap's
                    // settings.
                    freezing.EffectTime = TrapController.FreezeTime;
                    freezing.UnfreezeDamageAmount = TrapController.UnfreezeDamageAmount;
                    target.Effects.Apply(freezing);

                    // Finally disable sphere
                    gameObject.SetActive(false);

                    // set state
                    _exploded = true;
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            // Nothing here
        }

        #endregion

        #region Aux

        /// <summary>
        /// Speed, tolerance and pause are read once here, so changes to the trap's settings take
        /// effect only after the coroutine restarts.
        /// </summary>
        private IEnumerator FrostSphereMovementCoroutine()
        {
            var transform = this.transform;
            transform.localPosition = StartLocalPosition;

            var controller = TrapController;
            var speed = controller.SphereMovementSpeed;
            var distanceTolerance = controller.DistanceTolerance;
            var pauseTime = controller.SpherePauseTime;

            while (true)
            {
                // Move up
                var pos = EndLocalPosition;
                // The direction is recomputed on each pass from the two endpoints. The step per
                // frame is speed * Time.deltaTime, for example 3 * 0.02 = 0.06 units.
                var dir = (EndLocalPosition - StartLocalPosition).normalized;

                while (true)
                {
                    yield return null; // skip FIRST FRAME

                    transform.localPosition += (dir * speed * Time.deltaTime);
                    var distance = Vector3.Distance(transform.localPosition, pos);
                    // Once the sphere is within DistanceTolerance it snaps to the endpoint, so
                    // drift does not build up across passes.
                    if (distance > distanceTolerance)
                        continue;

                    transform.localPosition = pos;
                    break;
                }

                // A pause of zero or less skips the wait, and the sphere turns straight back.
                if (pauseTime > 0.0f)
                {
                    yield return new WaitForSeconds(pauseTime);
                }

                // Move down
                pos = StartLocalPosition;
                dir = (StartLocalPosition - EndLocalPosition).normalized;

                while (true)
                {
                    yield return null; // skip FIRST FRAME

                    transform.localPosition += (dir * speed * Time.deltaTime);
                    var distance = Vector3.Distance(transform.localPosition, pos);
                    if (distance > distanceTolerance)
                        continue;

                    transform.localPosition = pos;
                    break;
                }
               
                if (pauseTime > 0.0f)
                {
                    yield return new WaitForSeconds(pauseTime);
                }
            }
        }

        #endregion
    }
}
