/*
 * Shield ultimate that attaches a thin kinematic box in front of the unit for as long as its
 * tracking controller runs. Start builds the box as a child of the unit, switches Straight
 * exclusively to TrackingController, then runs Fall in parallel with it. OnControllerDone destroys
 * the box and starts the cooldown. The box's own update and collision callbacks do nothing here.
 */
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Client.Mechanics.TrapEffects;
using SollaRix.Client.Mechanics.TrapEffects.General;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Traps;
using UnityEngine;

namespace SollaRix.Client.Character.Ultimates
{
    [System.Serializable]
    public sealed class ShieldBlockUltimate : UltimatesBase
    {
        #region Attributes
        public float CoolDownTime = 3;
        private UltimateInfluenceActorBox _actor;

        #endregion

        public ShieldBlockUltimate()
            : base()
        {
            SetDefaultCooldownValue(CoolDownTime);
        }

        public override bool Start(UnitController controller)
        {
            if (IsCoolingDown || !controller.IsIndependantFromActive(TrackingController))
            {
                return false;
            }

            Enabled = true;


            GameObject gameObject = new GameObject("ShieldUltimate");
            _actor = gameObject.AddComponent<UltimateInfluenceActorBox>();
            _actor.UpdateAction = Update;
            _actor.OnCollision = OnCollision;

            // A 2 by 2 plate 0.15 deep; Size mirrors its width and height as a rectangle.
            var size = new Vector3(2, 2, 0.15f);
            (_actor.GetComponent<Collider>() as BoxCollider).size = size;

            _actor.rigidbody.mass = 1f;
            _actor.rigidbody.drag = 0f;
            _actor.rigidbody.angularDrag = 0.05f;
            _actor.rigidbody.useGravity = false;
            _actor.rigidbody.isKinematic = true;
            _actor.rigidbody.interpolation = RigidbodyInterpolation.None;
            _actor.rigidbody.collisionDetectionMode = CollisionDetectionMode.Discrete;

            _actor.Size = new Rect(0, 0, size.x, size.y);

            // Parented to the unit so it follows every move, placed 1.4 up and 0.9 along the
            // unit's local forward axis.
            _actor.transform.parent = controller.transform;
            _actor.transform.localPosition = new Vector3(0, 1.4f, 0.9f);

            gameObject.transform.rotation = controller.transform.rotation;

            // Fall is added in parallel to the tracking controller after the exclusive switch has
            // installed it.
            controller.BeginExclusiveController(controller.Straight, TrackingController);
            controller.BeginParallelController(TrackingController, controller.Fall);

            return true;
        }


        #region Overrides
        protected override void Update()
        {


        }

        private void OnCollision(Collider otherCollider)
        {
        }

        public override void OnControllerDone()
        {
            // Relies on Start having run, since _actor is only assigned there.
            GameObject.Destroy(_actor.gameObject);
            SetCoolingDown(CoolDownTime);
        }
        #endregion

        #region Impplementation
        #endregion


    }
}
