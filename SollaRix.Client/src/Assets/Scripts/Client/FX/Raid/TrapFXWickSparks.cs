/*
 * On Awake, places one copy of the spark prefab under each transform below _sparksPositions, so
 * adding spark points needs no code change.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Client.FX.Raid
{
    public class TrapFXWickSparks : MonoBehaviour
    {
        [SerializeField]
        private Transform _sparksPositions;

        [SerializeField]
        private GameObject _sparkEffect;

        private void Awake()
        {
            if (_sparksPositions == null)
            {
                Debug.LogError("TrapFXWickSparks: No spark positions attached!");
                return;
            }

            if (_sparkEffect == null)
            {
                Debug.LogError("TrapFXWickSparks: No spark effect attached!");
                return;
            }

            // GetComponentsInChildren also returns the root's own Transform and all deeper active
            // descendants, so the root is filtered out: a root with three child points yields
            // three sparks.
            var allSpawnPositions = _sparksPositions.GetComponentsInChildren<Transform>().Where(t => t != _sparksPositions);
            foreach (var sparkPosition in allSpawnPositions)
            {
                var sparkEffectObject = Instantiate(_sparkEffect) as GameObject;
                if (sparkEffectObject == null)
                {
                    Debug.LogError("TrapFXWickSparks: unable to instantiate spark!");
                    continue;
                }

                sparkEffectObject.transform.SetParent(sparkPosition, false);
            }
        }
    }
}
