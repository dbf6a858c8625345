/*
 * Describes where a mine's explosion effect comes from. Initialize creates an inactive copy of
 * Prefab under Parent, centred and unrotated, and hands it to the MineController as its
 * ExplotionGameObject.
 */
using UnityEngine;
namespace SollaRix.Client.Mechanics.TrapControllers.Mines
{
    [System.Serializable]
    public sealed class MineEffectSettings
    {
        public Transform Parent;
        public GameObject Prefab;

        [HideInInspector]
        public GameObject GameObject;

        public void Initialize(MineController controller)
        {
            if (Parent==null)
            {
                Debug.LogError("MineEffectSettings: Parent refernce missing", controller);
                return;
            }
            if (Prefab==null)
            {
                Debug.LogError("MineEffectSettings: Prefab refernce missing", controller);
                return;
            }
            // Each call instantiates a new copy and overwrites both GameObject and the
            // controller's reference; earlier copies stay in the scene.
            GameObject = (GameObject) Object.Instantiate(Prefab);
            GameObject.transform.parent = Parent;
            GameObject.transform.localPosition = Vector3.zero;
            GameObject.transform.localRotation = Quaternion.identity;
            GameObject.SetActive(false);
            controller.ExplotionGameObject = GameObject;
        }
    }
}
