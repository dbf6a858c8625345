/*
 * Runs a mine field as one trap. Awake instantiates one explosion effect at ExplosionPosition. A
 * destroyer contact damages a unit, hides every mine, shows that effect for ExplosionTime seconds
 * and disables all trigger controllers. ArmTrap reverses this by re-enabling triggers and mine
 * renderers and hiding the effect. The mines are plain GameObjects whose renderers are toggled
 * directly, and the explosion coroutine is started and stopped by name.
 */
using System.Collections;
using UnityEngine;
namespace SollaRix.Client.Mechanics.TrapControllers.Mines
{
    public sealed class MinesTrapController : TrapControllerBase
    {
        private const string CoroutineName = "ExplosionCoroutine";

        public int Damage;
        public float ExplosionTime;
        public GameObject[] Mines;
        public MineTriggerController[] TriggerControllers;

        public Transform ExplosionPosition;
        public GameObject ExplosionPrefab;
        private GameObject _explosionGameObject;

        /// <summary>
        /// Validation stops at the first missing piece, so Initialize runs only when Mines,
        /// ExplosionPosition, TriggerControllers and ExplosionPrefab are all present.
        /// </summary>
        private void Awake()
        {
            if (Mines==null||Mines.Length<=0)
            {
                Debug.LogError("Mines are missing", gameObject);
                return;
            }
            if (ExplosionPosition==null)
            {
                Debug.LogError("ExplosionPosition is missing", gameObject);
                return;
            }
            if (TriggerControllers == null || TriggerControllers.Length <= 0)
            {
                Debug.LogError("TriggerControllers is empty", gameObject);
                return;
            }
            if (ExplosionPrefab==null)
            {
                Debug.LogError("ExplosionPrefab reference missing", this);
                return;
            }
            Initialize();
        }

        public override void ArmTrap()
        {
            if (Mines==null||Mines.Length<=0)
            {
                Debug.LogError("Mines are missing", gameObject);
                return;
            }
            if (ExplosionPosition==null)
            {
                Debug.LogError("ExplosionPosition is missing", gameObject);
                return;
            }
            if (TriggerControllers == null || TriggerControllers.Length <= 0)
            {
                Debug.LogError("TriggerControllers is empty", gameObject);
                return;
            }
            // Triggers are armed first, then the effect is hidden and the mines are shown again.
            for (int i = 0, iMax = TriggerControllers.Length; i < iMax; i++)
            {
                var trigger = TriggerControllers[i];
                trigger.ArmTrap();
            }
            _explosionGameObject.SetActive(false);
            for (int i = 0; i < Mines.Length; i++)
            {
                var mine = Mines[i];
                mine.renderer.enabled = true;
            }
            // Cancels an explosion still running, so its timer cannot hide the effect of a later
            // explosion early.
            StopCoroutine(CoroutineName);
        }

        /// <summary>
        /// A UnitController destroyer loses Damage health (Damage 30 passes -30). Any contact,
        /// damaging or not, explodes the field.
        /// </summary>
        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
            if (destroyer != null)
            {
                var unit = destroyer as UnitController;
                if (unit != null)
                {
                    unit.SpeedRegulator.UpdateHealth(-Damage, this);
                }
            }
            Explode();
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }

        public void Explode()
        {
            if (Mines==null||Mines.Length<=0)
            {
                Debug.LogError("Mines are missing", gameObject);
                return;
            }
            for (int i = 0; i < Mines.Length; i++)
            {
                var mine = Mines[i];
                mine.renderer.enabled = false;
            }
            // The effect starts before the triggers are disarmed. Disarming disables their
            // colliders, so the field stops reacting until ArmTrap.
            StartCoroutine(CoroutineName);
            for (int i = 0, iMax = TriggerControllers.Length; i < iMax; i++)
            {
                var trigger = TriggerControllers[i];
                trigger.Disarm();
            }
        }

        private IEnumerator ExplosionCoroutine()
        {
            _explosionGameObject.SetActive(true);
            yield return new WaitForSeconds(ExplosionTime);
            _explosionGameObject.SetActive(false);
        }

        /// <summary>
        /// Each call creates a new effect instance under ExplosionPosition and replaces
        /// _explosionGameObject; an earlier instance stays in the scene.
        /// </summary>
        public void Initialize()
        {
            _explosionGameObject = (GameObject)Object.Instantiate(ExplosionPrefab);
            _explosionGameObject.transform.parent = ExplosionPosition;
            _explosionGameObject.transform.localPosition = Vector3.zero;
            _explosionGameObject.transform.localRotation = Quaternion.identity;
            _explosionGameObject.SetActive(false);
        }
    }
}
