/*
 * Shows or hides a single mine's body and explosion. Explode hides the renderer and shows
 * ExplotionGameObject for ExplotionTime seconds, and ArmTrap restores the intact look.
 * ExplotionGameObject can be filled by MineEffectSettings.Initialize, which instantiates it from a
 * prefab.
 */
using UnityEngine;
using System.Collections;
namespace SollaRix.Client.Mechanics.TrapControllers.Mines
{
    public class MineController : TrapControllerBase
    {
        /// <summary>
        /// Must equal the iterator's method name, because the coroutine is started and stopped by
        /// this string.
        /// </summary>
        private const string CoroutineName = "ExplotionCoroutine";

        public GameObject ExplotionGameObject;
        public float ExplotionTime;
        public MineEffectSettings EffectSettings;

        public override void ArmTrap()
        {
            if (ExplotionGameObject==null)
            {
                Debug.LogError("ExplotionGameObject reference missing", gameObject);
                return;
            }
            ExplotionGameObject.SetActive(false);
            renderer.enabled = true;
            // Cancels an explosion still counting down, so its timer cannot hide the effect of a
            // later explosion early.
            StopCoroutine(CoroutineName);
        }

        protected override void DestroyerCollisionEnter(ITrapDestructor destroyer, Collider source)
        {
        }

        protected override void DestroyerCollisionExit(ITrapDestructor destroyer, Collider source)
        {
        }

        public void Explode()
        {
            if (ExplotionGameObject==null)
            {
                Debug.LogError("ExplotionGameObject reference missing", gameObject);
                return;
            }
            renderer.enabled = false;
            StartCoroutine(CoroutineName);
        }

        private IEnumerator ExplotionCoroutine()
        {
            ExplotionGameObject.SetActive(true);
            yield return new WaitForSeconds(ExplotionTime);
            ExplotionGameObject.SetActive(false);
        }
    }
}
