/*
 * Drives one floating mine. While intact, the mine is shuttled up and down between two local
 * positions set by its parent trap. When a destroyer touches it, it damages a unit, plays the
 * blast and reports back to that trap. LevitatingMinesTrapController supplies speed, pause,
 * tolerance and damage and calls StartMovement and StopMovement, and the mine calls back
 * OnMineExploded. The _exploded flag is shared by the movement, collision and arming paths:
 * Explode sets it, it blocks restarts and repeated hits, and only ArmTrap clears it.
 */
using UnityEngine;
using System.Collections;
using SollaRix.Client.UI;
namespace SollaRix.Client.Mechanics.TrapControllers.LevitatingMines
{
    [RequireComponent(typeof(SphereCollider))]
    public sealed class LevitatingMineController : TrapControllerBase
    {
        /// <summary>
        /// Coroutines are started and stopped by these string names because StopCoroutine with a
        /// string only stops coroutines that were started with the same string. Each name must
        /// match its iterator method name exactly.
        /// </summary>
        private static class CoroutineName
        {
            public const string Movement = "MovementCoroutine";
            public const string Explotion = "ExplotionCoroutine";
        }

        public LevitatingMinesTrapController TrapController;
        public Renderer Renderer;
        public SphereCollider SphereCollider;
        public GameObject ExplotionGameObject;
        public float ExplotionTime;
        [HideInInspector]
        public Vector3 StartLocalPosition;
        [HideInInspector]
        public Vector3 EndLocalPosition;
        private bool _exploded;

        /// <summary>
        /// Only logs missing references. The SphereCollider and Renderer fall back to components on
        /// this same GameObject, and RequireComponent guarantees a SphereCollider exists for the
        /// first fallback.
        /// </summary>
        private void Awake()
        {
            if (TrapController==null)
            {
                Debug.LogError("TrapController reference missing", gameObject);
            }
            if (SphereCollider == null)
            {
                SphereCollider = collider as SphereCollider;
                if (SphereCollider == null)
                {
                    Debug.LogError("SphereCollider reference missing", gameObject);
                }
            }
            if (Renderer==null)
            {
                Renderer = renderer;
                if (Renderer == null)
                {
                    Debug.LogError("Renderer reference missing", gameObject);
                }
            }
            if (ExplotionGameObject==null)
            {
                Debug.LogError("ExplotionGameObject reference missing", gameObject);
            }
        }

        public bool Exploded
        {
            get { return _exploded; }
        }

        public void StartMovement()
        {
            if (_exploded)
            {
                return;
            }
            gameObject.SetActive(true);
            // Stopping first means a second StartMovement call restarts the cycle from
            // EndLocalPosition instead of running two movement loops at once.
            StopCoroutine(CoroutineName.Movement);
            StartCoroutine(CoroutineName.Movement);
        }

        public void StopMovement()
        {
            StopCoroutine(CoroutineName.Movement);
        }

        /// <summary>
        /// Endless cycle: snap to EndLocalPosition, pause, glide to StartLocalPosition, pause,
        /// glide back to EndLocalPosition, then repeat. It runs until StopMovement, Explode or
        /// deactivation of the object ends it.
        /// </summary>
        private IEnumerator MovementCoroutine()
        {
            var localTransform = transform;
            var trapController = TrapController;
            while (true)
            {
                // Each cycle begins with a snap to the end point, so a leg that stopped short
                // within tolerance or overshot is corrected here. The leg toward
                // StartLocalPosition is never snapped.
                localTransform.localPosition = EndLocalPosition;

                if (trapController.MinesPauseTime > 0)
                {
                    yield return new WaitForSeconds(trapController.MinesPauseTime);
                }
                // dir is the whole remaining offset, not a unit vector, so the step per second is
                // MinesSpeed times the leg length. For a 2-unit leg and MinesSpeed 0.5 the mine
                // moves 1 unit per second, and a leg lasts about 1/MinesSpeed seconds at any
                // length.
                var dir = StartLocalPosition - localTransform.localPosition;
                var fin = StartLocalPosition;
                while (true)
                {
                    yield return new WaitForEndOfFrame();

                    var speed = dir * trapController.MinesSpeed*Time.deltaTime;
                    localTransform.localPosition += speed;
                    var dist = Vector3.Distance(localTransform.localPosition, fin);

                    // A leg ends once the mine is within DistanceTolerance of its target.
                    if (dist < trapController.DistanceTolerance)
                    {
                        break;
                    }
                    // A negative dot product means the direction to the target now opposes dir, so
                    // this frame's step carried the mine past the target. Without this check, a
                    // large step could jump over the tolerance sphere and the mine would keep
                    // drifting away.
                    if (Vector3.Dot((fin - localTransform.localPosition).normalized, dir) < 0)
                    {
                        break;
                    }
                }
                
                if (trapController.MinesPauseTime > 0)
                {
                    yield return new WaitForSeconds(trapController.MinesPauseTime);
                }
                // The direction is recomputed from wherever the previous leg actually stopped, not
                // from StartLocalPosition.
                dir = EndLocalPosition - localTransform.localPosition;
                fin = EndLocalPosition;
                while (true)
                {
                    yield return new WaitForEndOfFrame();

                    var speed = dir * trapController.MinesSpeed * Time.deltaTime;
                    localTransform.localPosition += speed;
                    var dist = Vector3.Distance(localTransform.localPosition, fin);

                    if (dist < trapController.DistanceTolerance)
                    {
                        break;
                    }
                    if (Vector3.Dot((fin - localTransform.localPosition).normalized, dir) < 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The mine body stays hidden until ArmTrap re-enables the renderer; only the explosion
        /// object is timed, shown for ExplotionTime seconds.
        /// </summary>
        private IEnumerator ExplotionCoroutine()
        {
            Renderer.enabled = false;
            ExplotionGameObject.SetActive(true);
            yield return new WaitForSeconds(ExplotionTime);
            ExplotionGameObject.SetActive(false);
        }

        /// <summary>
        /// Resets the mine for reuse once every reference is present. It does not restart movement;
        /// the parent trap does that through StartMovement when it is enabled.
        /// </summary>
        public override void ArmTrap()
        {
            if (this.TrapController == null)
            {
                Debug.LogError("TrapController reference missing", gameObject);
                return;
            }
            if (SphereCollider == null)
            {
                Debug.LogError("SphereCollider reference missing", gameObject);
                return;
            }
            if (Renderer == null)
            {
                Debug.LogError("Renderer reference missing", gameObject);
                return;
            }
            if (ExplotionGameObject == null)
            {
                Debug.LogError("ExplotionGameObject reference missing", gameObject);
                return;
            }
            _exploded = false;
            Renderer.enabled = true;
            ExplotionGameObject.SetActive(false);
        }

        private void Explode()
        {
            // Set before movement stops and before the parent is notified, so OnMineExploded
            // already sees this mine as exploded.
            _exploded = true;
            StopCoroutine(CoroutineName.Movement);
            StartCoroutine(CoroutineName.Explotion);
        }

        /// <summary>
        /// Reacts only to the first contact after arming. A UnitController destroyer loses
        /// MineDamage health (MineDamage 25 passes -25). Any other destroyer, or null, still
        /// detonates the mine without damage. Explode runs before OnMineExploded so the parent's
        /// both-exploded check counts this mine.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (_exploded)
            {
                return;
            }
            MusicManager.PlayTrapMinesExplosionSound();
            if (destroyer != null)
            {
                var unit = destroyer as UnitController;
                if (unit != null)
                {
                    unit.SpeedRegulator.UpdateHealth(-TrapController.MineDamage, this);
                }
            }

            Explode();
            TrapController.OnMineExploded(this);
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }
    }
}
