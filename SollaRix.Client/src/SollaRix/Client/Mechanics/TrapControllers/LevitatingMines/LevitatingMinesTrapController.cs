/*
 * Coordinates two levitating mines as one trap. On enable it gives each intact mine a vertical
 * path between MinHeight and MaxHeight at its current x and z and starts the two moving in
 * opposite directions; on disable it stops them. It holds the tuning values the mines read every
 * frame, arms both mines together, and reports the whole trap destroyed once both have exploded.
 */
using UnityEngine;
using SollaRix.Client.Mechanics.Raid;
namespace SollaRix.Client.Mechanics.TrapControllers.LevitatingMines
{
    public sealed class LevitatingMinesTrapController : TrapControllerBase
    {
        public LevitatingMineController Mine1;
        public LevitatingMineController Mine2;
        public float MinHeight;
        public float MaxHeight;
        public float MinesSpeed;
        public float MinesPauseTime;
        public int MineDamage;
        /// <summary>
        /// Read by each mine to end a movement leg. With 0.5, a mine within half a unit of its
        /// target counts as arrived.
        /// </summary>
        public float DistanceTolerance = 0.5f;

        /// <summary>
        /// Called by a mine after it has marked itself exploded. The trap counts as destroyed only
        /// when both mines report Exploded, so the first explosion does nothing here.
        /// </summary>
        public void OnMineExploded(LevitatingMineController mine)
        {
            if (Mine1 != null && Mine1.Exploded &&
                Mine2 != null && Mine2.Exploded)
            {
                RaidController.Instance.OnTrapDestroyed(this);
            }
        }

        private void Awake()
        {
            if (this.Mine1 == null)
            {
                Debug.LogError("Mine1 refence missing", gameObject);
            }
            if (this.Mine2 == null)
            {
                Debug.LogError("Mine2 refence missing", gameObject);
            }
        }

        private void OnEnable()
        {
            if (Mine1 == null)
            {
                Debug.LogError("Mine1 reference missing");
                return;
            }

            if (Mine2 == null)
            {
                Debug.LogError("Mine2 reference missing");
                return;
            }

            // Paths keep the mine's current local x and z and change only y. Mine1 ends at
            // MaxHeight and Mine2 at MinHeight, and movement begins by snapping to the end point,
            // so the two start at opposite heights. With MinHeight 1 and MaxHeight 3, Mine1 starts
            // at y 3 moving down while Mine2 starts at y 1 moving up.
            var pos = Mine1.transform.localPosition;
            // An exploded mine keeps its hidden state and is not restarted.
            if (!Mine1.Exploded)
            {
                Mine1.StartLocalPosition = new Vector3
                {
                    x = pos.x,
                    y = MinHeight,
                    z = pos.z
                };
                Mine1.EndLocalPosition = new Vector3
                {
                    x = pos.x,
                    y = MaxHeight,
                    z = pos.z
                };
            
                Mine1.StartMovement();
            }

            pos = Mine2.transform.localPosition;

            if (!Mine2.Exploded)
            {
                Mine2.StartLocalPosition = new Vector3
                {
                    x = pos.x,
                    y = MaxHeight,
                    z = pos.z
                };
                Mine2.EndLocalPosition = new Vector3
                {
                    x = pos.x,
                    y = MinHeight,
                    z = pos.z
                };
            
                Mine2.StartMovement();
            }
        }

        /// <summary>
        /// Stops both movement loops; the next OnEnable rebuilds the paths and restarts them from
        /// their end points.
        /// </summary>
        private void OnDisable()
        {
            if(Mine1!=null)
            {
                Mine1.StopMovement();
            }
            if (Mine2 != null)
            {
                Mine2.StopMovement();
            }
        }

        /// <summary>
        /// Each mine is armed independently, so a missing one is logged while the other is still
        /// armed.
        /// </summary>
        public override void ArmTrap()
        {
            if (Mine1 != null)
            {
                Mine1.ArmTrap();
            }
            else
            {
                Debug.LogError("Mine1 reference missing", gameObject);
            }
            if (Mine2 != null)
            {
                Mine2.ArmTrap();
            }
            else
            {
                Debug.LogError("Mine2 reference missing", gameObject);
            }
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }
    }
}
