/*
 * Dashes the character in a straight line for an ultimate. When the target is within
 * DashMaxDistance, Start scans the next pointer's neighbours for one lying directly ahead and
 * farther away, and adopts it as the target pointer. The line then runs DashMaxDistance along the
 * target direction. If no pointer lies ahead, it instead stops at a nearer target and continues
 * with a wall bounce. Update moves the speed from StartSpeed by BrakingAcceleration each frame and
 * notifies the ultimate on completion.
 */
namespace SollaRix.Client.Character.Controllers
{
    using System;

    using UnityEngine;

    using SollaRix.Services;

    [Serializable]
    public class UltDashController : TrackingController
    {
        public float DashMaxDistance = 20f;
        public float StartSpeed = 40f;
        public float BrakingAcceleration = -1f;
        private float _currentSpeed;

        protected override bool IsControlerComplete
        {
            get
            {
                return _trajectory.IsComplete;
            }
        }

        internal override void Start(ITrajectory previous)
        {
            if (_trajectory == null)
            {
                _trajectory = new LiniarTrajectory();
            }

            IsActive = true;

            Pointer nextPointer = Controller.NextPointer;

            Vector3 zladnormal = Controller.transform.forward;
            Vector3 characterRealPosition = Controller.TargetPosition;
            // Character position flattened to height zero for the distance and direction checks.
            Vector3 posicijaLika = new Vector3(Controller.transform.position.x, 0f, Controller.transform.position.z);
            if ((characterRealPosition - posicijaLika).magnitude < DashMaxDistance && nextPointer.Nabers != null && nextPointer.Nabers.Length > 0)
            {
                for (int i = 0; i < nextPointer.Nabers.Length; i++)
                {
                    Pointer currentCheck = CharacterManager.Instance.GetPointer(nextPointer.Nabers[i]);
                    Vector3 trav = GameMath.RealPosition(currentCheck.Position);

                    // Only neighbours whose direction matches the facing direction almost exactly
                    // count. Each comparison uses the current best, so the farthest of them wins.
                    if (Mathf.Approximately(Vector3.Dot((trav - posicijaLika).normalized, zladnormal), 1f))
                    {
                        if ((posicijaLika - trav).sqrMagnitude > (posicijaLika - characterRealPosition).sqrMagnitude)
                        {
                            characterRealPosition = trav;
                        }
                    }
                }
                Controller.TargetPosition = characterRealPosition;

                Controller.SelectPointerWithPosition(GameMath.GridPosition(characterRealPosition));
            }
            Vector3 start = Controller.transform.position;
            // The target is lifted to the character's height so the dash line stays horizontal.
            characterRealPosition = new Vector3(characterRealPosition.x, start.y, characterRealPosition.z);

            Vector3 zaDom = characterRealPosition - start;
            // The unit direction serves as the in-tangent and its reverse as the out-tangent.
            Vector3 end = zaDom.normalized;
            Vector3 tangb = -end;
            Vector3 otztrhat = start + zaDom.normalized * DashMaxDistance;

            NextExecutingController = Controller.Straight;
            // A short dash with no pointer ahead ends exactly at the target and sets up a dead-end
            // wall bounce instead of Straight.
            if ((characterRealPosition - start).magnitude < DashMaxDistance && !Controller.ContainsPointerClosestToDirection(Controller.transform.rotation * Controller.MovementDirection, 10f))
            {
                otztrhat = characterRealPosition;
                Controller.WallBounce.CanHitInDeadEnd = true;
                NextExecutingController = Controller.WallBounce;
            }

            _trajectory.Reset(start, end, otztrhat, tangb, ZeroLevelPlane, previous);
            RotationDirectionMask = Vector3.forward + Vector3.right;
            TranslationMask = Vector3.one;
            Controller.MovementDirection = Vector3.forward;

            _currentSpeed = StartSpeed;
        }

        internal override void Update(float speed)
        {
            if (IsControlerComplete)
            {
                FinalizationPending = true;
                Controller.ChampionUltimate.OnControllerDone();
            }
            else
            {
                // Speed is clamped between the given speed and StartSpeed. With the default
                // BrakingAcceleration of -1, subtracting it raises the speed, for example 40 to
                // 40.02 on a 0.02 s frame, and the clamp returns it to 40. A positive value slows
                // the dash down to the given speed.
                _currentSpeed = Mathf.Clamp(_currentSpeed -= BrakingAcceleration * SmoothedDeltaTime, speed, StartSpeed);
                _trajectory.Evaluate(_currentSpeed, SmoothedDeltaTime);
                Controller.DistanceTraveled += _trajectory.ZeroLevelStep.magnitude;
            }
        }

        internal override void ProcessInput(Command command)
        {
        }

        internal override bool IsIndependantFromController(TrackingController controller)
        {
            return !Equals(controller) && Controller.Turn.IsIndependantFromController(controller);
        }

        internal override void ForceRemove()
        {
            // Removing the dash also deactivates Straight.
            Controller.Straight.IsActive = false;
        }
    }
}
