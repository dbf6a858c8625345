/*
 * Moves one pooled missile of the polymorph trap. Shoot flies it in a straight line from where it
 * stands until it has travelled ShotDistance, then raises Eploded. A UnitController it touches
 * takes damage, is turned into a sheep unless frozen, and CharacterHit is raised.
 * MagePolymorphTrapController sets direction, speed and distance before each Shoot and assigns
 * both callbacks, so it decides what happens to the missile afterwards.
 */
using System;
using UnityEngine;
using System.Collections;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Mechanics.TrapEffects.Specific;
namespace SollaRix.Client.Mechanics.TrapControllers.MagePolymorph
{
    public sealed class MagePolymorphMissleController : TrapControllerBase
    {
        private const string ShootCoroutineName = "ShootCoroutine";

        public MagePolymorphTrapController TrapController;
        public Collider MissleCollider;
        [HideInInspector]
        public Vector3 ShotDirection;
        [HideInInspector]
        public float ShotDistance;
        [HideInInspector]
        public float Speed;

        /// <summary>
        /// Single-handler callbacks assigned by the trap controller. They are invoked through local
        /// copies, so a handler cleared between the null check and the call is never invoked as
        /// null.
        /// </summary>
        public Action<MagePolymorphMissleController> Eploded;
        public Action<MagePolymorphMissleController> CharacterHit;

        private void Awake()
        {
            if (TrapController==null)
            {
                Debug.LogError("TrapController reference missing", gameObject);
            }
            if (MissleCollider==null)
            {
                MissleCollider = collider;
                if (MissleCollider == null)
                {
                    Debug.LogError("MissleCollider reference missing", gameObject);
                }
            }
        }

        private void OnDestroy()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// StartCoroutine only works on an active object, so the missile is activated first. The
        /// second check skips the shot if the missile is still inactive in the hierarchy, for
        /// example under an inactive parent.
        /// </summary>
        public void Shoot()
        {
            gameObject.SetActive(true);
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                StartCoroutine(ShootCoroutineName);
            }
        }

        private IEnumerator ShootCoroutine()
        {
            var missleTransform = transform;
            var missleOrigin = missleTransform.position;
            float missleDistance = 0;
            // Reparenting to the trap's parent during flight detaches the missile from
            // ShootTransform, so moving or turning the mage does not drag missiles already fired.
            // The missile is rotated to face the trap's forward.
            missleTransform.parent = TrapController.transform.parent;
            missleTransform.rotation = Quaternion.LookRotation(TrapController.transform.forward, TrapController.transform.up);
            // Distance is measured from the launch point after each move, so flight ends on the
            // first frame past ShotDistance. At Speed 5 and ShotDistance 10 that is about two
            // seconds.
            while (missleDistance<=ShotDistance)
            {
                yield return null;
                var frameMove = ShotDirection * Speed*Time.deltaTime;
                missleTransform.position += frameMove;
                missleDistance = Vector3.Distance(missleOrigin, missleTransform.position);
            }
            // After flight the missile is parked under the trap itself before Eploded lets the
            // controller recycle it.
            if (TrapController!=null&&TrapController.gameObject!=null)
            {
                missleTransform.parent = TrapController.transform;
            }
            OnEploded(this);
        }

        private void OnEploded(MagePolymorphMissleController obj)
        {
            var handler = Eploded;
            if (handler != null) handler(obj);
        }

        private void OnCharacterHit(MagePolymorphMissleController obj)
        {
            var handler = CharacterHit;
            if (handler != null) handler(obj);
        }

        public override void ArmTrap()
        {
        }

        /// <summary>
        /// Only a UnitController destroyer is affected. It takes TrapController.Damage and gets a
        /// PolymorphEffect lasting SheepTime unless it already has a FreezeEffect. CharacterHit is
        /// raised even when the polymorph is skipped.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unit = destroyer as UnitController;
                if (unit != null)
                {
                    unit.DealDamage(TrapController.Damage);
                    if (!unit.Effects.Have<FreezeEffect>())
                    {
                        var sheepEffect = unit.Effects.Create<PolymorphEffect>(true);
                        sheepEffect.EffectTime = TrapController.SheepTime;
                        unit.Effects.Apply(sheepEffect);
                    }
                    OnCharacterHit(this);
                }
            }
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }
    }
}
