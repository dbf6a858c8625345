/*
 * Swings a beam about its local X axis between -DeflectionAngle and +DeflectionAngle, and breaks
 * on first contact. OnEnable and OnDisable start and stop the movement coroutine by name. The
 * coroutine eases each swing with SmoothStep over OscillationPeriod and records the swing
 * direction in _directionMul. A collision damages a unit, throws it backwards if it faces the
 * current swing direction, and then hides the trap. The _broken flag keeps the trap hidden until
 * ArmTrap clears it, after which the object must be enabled again to swing.
 */
using System.Collections;
using SollaRix.Client.Character;
using UnityEngine;


namespace SollaRix.Client.Mechanics.TrapControllers.HiddenBeam
{
    public sealed class HiddenBeamTrapController : TrapControllerBase
    {

        #region Fields

        //
        // Internal data
        //
        private const string CoroutineName = "HiddenBeamMovementCoroutine";

        //
        // General
        //
        public int Damage;

        /// <summary>
        /// Seconds for one swing from one extreme to the other. It divides the elapsed time, so it
        /// must be positive.
        /// </summary>
        public float OscillationPeriod;

        public float ThrowOutDistance;

        /// <summary>
        /// Only the magnitude is used; the unit's speed is set to its negative.
        /// </summary>
        public float ThrowOutSpeed;

        [Range(1, 90)]
        public float DeflectionAngle;

        //
        // Links
        //
        public Transform BeamRootTransform;

        //
        // Params
        //
        [Range(0.01f, 1.0f)]
        public float AngleTolerance;

        //
        // State
        //
        private float _directionMul;
        /// <summary>
        /// Every collision enter sets this, from units and non-units alike, so OnEnable deactivates
        /// the object again until ArmTrap runs.
        /// </summary>
        private bool _broken;
        #endregion

        #region MonoBehaviour callbacks

        /// <summary>
        /// Setup links and params
        /// </summary>
        private void Awake()
        {
            if (!BeamRootTransform)
            {
                Debug.LogError("BeamRootTransform reference missing", gameObject);
            }
        }

        /// <summary>
        /// On enable/disable trap starts
        /// </summary>
        private void OnEnable()
        {
            if (_broken)
            {
                gameObject.SetActive(false);
            }
            else
            {
                StartCoroutine(CoroutineName);
            }
        }

        /// <summary>
        /// On enable/disable trap starts
        /// </summary>
        private void OnDisable()
        {
            StopCoroutine(CoroutineName);
        }

        #endregion

        #region TrapControllerBase overriden methods

        public override void ArmTrap()
        {
            _broken = false;
        }

        #endregion

        #region Movement method

        private IEnumerator HiddenBeamMovementCoroutine()
        {
            var time = 0.0f;

            // The first swing goes from -DeflectionAngle to +DeflectionAngle.
            var startAngle = -DeflectionAngle;
            var targetAngle = DeflectionAngle;
            _directionMul = 1.0f;

            // The starting rotation's y and z are kept for the whole run; only x is rewritten.
            var eulerAngles = BeamRootTransform.localRotation.eulerAngles;

            // A swing ends when x falls inside a band around the target. For example, target 30
            // and tolerance 0.1 give 27 < x < 33.
            var lowThres = (1.0f - AngleTolerance);
            var hghThres = (1.0f + AngleTolerance);

            while (true)
            {
                yield return null;

                time += Time.deltaTime;

                // SmoothStep clamps its fraction, so once time reaches OscillationPeriod, x equals
                // the target exactly and always lands in the band.
                eulerAngles.x = Mathf.SmoothStep(startAngle, targetAngle, time / OscillationPeriod);
                BeamRootTransform.localRotation = Quaternion.Euler(eulerAngles);

                if (targetAngle * lowThres < eulerAngles.x && eulerAngles.x < targetAngle * hghThres)
                {
                    // Flip angles
                    eulerAngles.x = targetAngle;
                    // Negating the target and starting from the snapped angle makes the next swing
                    // cover the full range in the other direction.
                    targetAngle = -targetAngle;

                    // Restart animation time
                    startAngle = eulerAngles.x;
                    time = 0.0f;

                    // Apply snapped angle
                    var eulers = BeamRootTransform.localRotation.eulerAngles;
                    BeamRootTransform.localRotation = Quaternion.Euler(eulerAngles.x, eulers.y, eulers.z);

                    // For a negative target the factors swap so the lower bound stays the smaller
                    // number; for example, target -30 gives -33 < x < -27. _directionMul becomes
                    // -1 for swings toward the negative angle.
                    if (targetAngle < 0.0f)
                    {
                        lowThres = (1.0f + AngleTolerance);
                        hghThres = (1.0f - AngleTolerance);

                        _directionMul = -1.0f;
                    }
                    else
                    {
                        lowThres = (1.0f - AngleTolerance);
                        hghThres = (1.0f + AngleTolerance);

                        _directionMul = 1.0f;
                    }
                }
            }
        }

        #endregion

        #region Aux methods

        private void OnThrowComplete()
        {
        }

 
        #endregion

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            // Damage and the throw apply only to UnitController destroyers, but any contact breaks
            // the trap below.
            if (destroyer != null)
            {
                var target = destroyer as UnitController;
                if (target != null)
                {
                    // Fire damage
                    target.DealDamage(Damage);

                    // Get collision direction releative to beam root
                    var localDir = BeamRootTransform.forward;

                    // Check collision direction match
                    var isMatched = Vector3.Dot(localDir * _directionMul, target.Transform.forward) >= 0.0f;
                    if (isMatched)
                    {
                        // Tag character with throw state
                        CharacterManager.Instance.SetThrow();

                        // Ignore user's controls
                        target.ControlsManager.IgnoreInput(float.NaN, TrapControlsChangePriority.HiddenBeam);

                        // Throw user out
                        target.TrapBounce.TrapBounceDistance = ThrowOutDistance;
                        target.TrapBounce.Complete += OnThrowComplete;

                        // Setup throw speed
                        target.CurrSpeed = -Mathf.Abs(ThrowOutSpeed);
                        target.TargetSpeed = target.CurrSpeed;
                    }
                }
            }

            // Deactivation triggers OnDisable, which stops the swing.
            _broken = true;
            gameObject.SetActive(false);
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
            // Nothing here
        }
    }
}
