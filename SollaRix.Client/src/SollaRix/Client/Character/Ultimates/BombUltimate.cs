/*
 * Throws a bomb from just above the unit along a ballistic arc, then expands a trigger sphere at
 * the landing point that hits traps. Start has two roles: on a fresh use it builds the bomb with a
 * kinematic trigger actor whose UpdateAction and OnCollision route back here, and switches the
 * unit to the tracking controller; while the bomb is still flying, a second Start detonates it
 * early. Update runs a state machine: Flying follows the arc until height reaches zero, Explosion
 * grows the collider radius by 0.1 per call up to ExplosionRadius, and Finished destroys the
 * objects. The cooldown starts in OnControllerDone.
 */
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class BombUltimate : UltimatesBase
    {
        #region PRIVATE CONSTANT

        private const float G = 9.8f;

        #endregion
        #region PRIVATE ENUM

        private enum BombState { Flying, Explosion, Finished }

        #endregion

        #region PUBLIC PROPERTY METHODS

        public float BombStartSpeed = 30f;
        public float BombStartAngle = 30f;
        public float BombRadius = .10f;
        public float ExplosionRadius = 10;
        public float CoolDownTime = 5;

        #endregion

        #region PRIVATE FIELD

        private UltimateInfluenceActorSphere _actor;
        private GameObject _bomb;
        private GameObject _bombVizualization;
        private float _time;
        private Vector3 _startPosition;
        private BombState _currentBombState;

        #endregion

        #region CONSTRUCTOR

        public BombUltimate()
        {
            // CoolDownTime is read here at construction; changing it later affects SetCoolingDown
            // in OnControllerDone but not this default.
            SetDefaultCooldownValue(CoolDownTime);
        }

        #endregion

        public override bool Start(UnitController controller)
        {
            // While a bomb object exists, Start returns true without building another, detonating
            // only if the bomb is still flying. Once FinishCondition destroys it, Unity's null
            // comparison makes _bomb equal to null, so a new bomb can be thrown.
            if (!IsCoolingDown && _bomb != null)
            {
                if (_currentBombState == BombState.Flying)
                {
                    ExplodeBomb();
                    _currentBombState = BombState.Explosion;
                }
                return true;
            }
            if(!IsCoolingDown && controller.IsIndependantFromActive(TrackingController))
            {
                Enabled = true;
                _bomb = new GameObject("Bomb");

                // The visible sphere is a child of the bomb, so it moves with the bomb and is
                // destroyed with it.
                _bombVizualization = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                _bombVizualization.transform.parent = _bomb.transform;

                _actor = _bomb.AddComponent<UltimateInfluenceActorSphere>();
                _actor.UpdateAction = Update;
                _actor.OnCollision = OnCollision;
                
                // The collider and rigidbody are read right after AddComponent, so this code
                // relies on their being present on the object at that point.
                _actor.GetComponent<SphereCollider>().radius = BombRadius;
                _actor.GetComponent<SphereCollider>().isTrigger = true;
                _actor.rigidbody.mass = 1;
                _actor.rigidbody.drag = 0;
                _actor.rigidbody.angularDrag = .05f;
                _actor.rigidbody.useGravity = false;
                // Kinematic with gravity off means the arc comes only from Update setting the
                // position directly, not from physics.
                _actor.rigidbody.isKinematic = true;
                _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
                _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

                _bomb.transform.position = controller.transform.position+ new Vector3(0,1,0);
                _bomb.transform.rotation = controller.transform.rotation;

                _startPosition = _bomb.transform.position;
                _time = 0;

                _currentBombState = BombState.Flying;
                controller.BeginExclusiveController(controller.Straight, TrackingController);

                ushort[] pointersAhead = controller.CollectPointersAhead();
                // The target is the position of the last pointer CollectPointersAhead returns.
                TargetPosition = controller.PointerPosition(pointersAhead[pointersAhead.Length-1]);
                return true;
            }
            return false;
        }
        protected override void Update()
        {
            switch (_currentBombState)
            {
                case BombState.Flying:
                    // The height test uses the position from the previous step, so the bomb
                    // detonates on the first call after its y reaches zero or below.
                    if (_actor.transform.position.y > 0)
                    {
                        // The angle is converted from degrees to radians. With the defaults of 30
                        // and 30°, v0x ≈ 25.98 and v0y = 15.
                        float v0x = BombStartSpeed * Mathf.Cos(BombStartAngle * Mathf.PI / 180);
                        float v0y = BombStartSpeed * Mathf.Sin(BombStartAngle * Mathf.PI / 180);

                        // The vertical offset is t·(v0y − G·t); with the defaults at t = 1 this is
                        // 15 − 9.8 = 5.2, and the bomb returns to its start height at t = v0y/G ≈
                        // 1.53 s.
                        var currentPosition = _actor.transform.forward * v0x * _time + _actor.transform.up * _time * (v0y - G * _time);

                        _actor.transform.position = _startPosition + currentPosition;
                        _time += Time.deltaTime;
                    }
                    else
                    {
                        ExplodeBomb();
                    }

                    break;
                case BombState.Explosion:
                    if(_actor.GetComponent<SphereCollider>().radius<ExplosionRadius)
                    {
                        // From the starting radius of 0.1 this takes about 99 calls to reach the
                        // default radius of 10. The visual scale follows the radius.
                        _actor.GetComponent<SphereCollider>().radius += .1f;
                        _actor.transform.position = _actor.transform.position;
                        _bombVizualization.transform.localScale = Vector3.one * _actor.GetComponent<SphereCollider>().radius;
                    }
                    else
                    {
                        _currentBombState = BombState.Finished;
                    }
                    break;
                case BombState.Finished:
                    // After the first call the actor's UpdateAction is replaced with a no-op, so
                    // this does not repeat.
                    FinishCondition(null);
                    break;
            }
        }

        private void ExplodeBomb()
        {
            // The explosion gets its own object at the bomb's current position. The bomb actor's
            // callbacks are replaced with no-ops so only the new actor drives Update and
            // collisions, while the bomb object stays until FinishCondition.
            GameObject temp = new GameObject("Explosion");

            temp.transform.position = _actor.transform.position;
            temp.transform.rotation = _actor.transform.rotation;


            _actor.UpdateAction = delegate { };
            _actor.OnCollision = (otherCollider) => { };
            _actor = temp.AddComponent<UltimateInfluenceActorSphere>();
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;
                
            // The explosion radius restarts at 0.1 rather than BombRadius, and FreezePosition
            // keeps the object in place.
            _actor.GetComponent<SphereCollider>().radius = .1f;
            _actor.GetComponent<SphereCollider>().isTrigger = true;
            _actor.rigidbody.mass = 1;
            _actor.rigidbody.drag = 0;
            _actor.rigidbody.angularDrag = .05f;
            _actor.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
            _actor.rigidbody.useGravity = false;
            _actor.rigidbody.isKinematic = true;
            _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
            _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

            _bombVizualization.renderer.material.color = Color.red;

             _currentBombState = BombState.Explosion;
        }

        private void OnCollision(Collider source)
        {
            // Only colliders that carry a TrapControllerBase matter. While flying, such a contact
            // detonates the bomb; afterwards, each trap component on that collider is told that
            // the explosion actor hit it.
            if (source.GetComponent<Mechanics.TrapControllers.TrapControllerBase>() != null)
            {
                if (_currentBombState == BombState.Flying)
                {
                    ExplodeBomb();
                    _currentBombState = BombState.Explosion;
                }
                else
                {
                    var components = source.GetComponents<Mechanics.TrapControllers.TrapControllerBase>();
                    for (int i = 0, n = components.Length; i < n; i++)
                    {
                        Mechanics.TrapControllers.IDestructableTrap trap = components[i];
                        if (trap != null)
                            trap.DestroyerCollisionEnter(_actor, source);
                    }
                }
            }
        }

        private void FinishCondition(Collider otheCollider)
        {
            // The argument is not used. Destroying the bomb also removes its child visualization,
            // and the explosion object is destroyed through the actor.
            if (_currentBombState == BombState.Finished)
            {
                _actor.UpdateAction = delegate { };
                _actor.OnCollision = (otherCollider) => { };
                GameObject.Destroy(_bomb);
                GameObject.Destroy(_actor.gameObject);
                _actor = null;
            }
        }

        public override void OnControllerDone()
        {
            // The cooldown starts when the tracking controller finishes, not when the bomb is
            // thrown.
            SetCoolingDown(CoolDownTime);
            
        }
    }


}
