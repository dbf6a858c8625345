/*
 * Test-mode setup: every name is accepted and the prefab loads from Resources under "Characters/".
 * No shadow or camera is set up, and pointer changes and teardown do nothing.
 */
using SollaRix.Services;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character {
    public class CharacterManagerTestMode : ICharacterManagerMode {
        public bool CheckPrefabName(string prefabName) { 
            return true; 
        }

        public Object Instantiate(string prefabName, Vector3 position, Vector3 direction) {
            return Object.Instantiate(Resources.Load<GameObject>("Characters/" + prefabName), position, Quaternion.LookRotation(direction));
        }


        public void ConfigureCharacter(UnitController character, out GameObject characterShadow) {
            // Hands back a null shadow, so CharacterManager holds none in this mode.
            characterShadow = null;
        }

        public void NextPointerChange(Pointer pointer) {
        }

        public void FreeCamera() {
        }
    }
}
