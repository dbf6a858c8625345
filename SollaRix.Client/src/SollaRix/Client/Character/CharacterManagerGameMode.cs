/*
 * Game-mode setup for CharacterManager: prefabs come from the synced character collection, and a
 * spawned runner gets the third-person camera and a shadow that follows it. Pointer changes
 * activate the map area around the new pointer, and teardown frees the camera.
 */
using SollaRix.Client.Camera;
using SollaRix.Client.Character.Shadow;
using SollaRix.Client.Collections.Syncronized;
using SollaRix.Client.GameMap.MapLoaders.Raid;
using SollaRix.Services;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.Character
{
    public class CharacterManagerGameMode : ICharacterManagerMode {
        public bool CheckPrefabName(string prefabName)
        {
            var collection = SyncAssetCollections.Characters;
            return collection.Contains(prefabName);
        }

        public UnityEngine.Object Instantiate(string prefabName, Vector3 position, Vector3 direction)
        {
            var syncCharacter = SyncAssetCollections.Characters.GetItem(prefabName);
            if (syncCharacter != null)
                return Object.Instantiate(syncCharacter.RunnerPrefab, position,  Quaternion.LookRotation(direction));
            else
                Debug.LogError(string.Format("Character prefab {0} not found in characters collection!", prefabName));
            return null;

        }

        public void ConfigureCharacter(UnitController character, out GameObject characterShadow)
        {
            CameraController.Instance.RequestThirdPersonCamera(character.transform);

            // The shadow is a new GameObject that tracks the renderer's object and the character
            // transform; CharacterManager destroys it in DestroyCharacter.
            characterShadow = new GameObject("CharacterShadow");
            var newShadow = characterShadow.AddComponent<ShadowController>();
            newShadow.Target = character.Renderer.gameObject;
            newShadow.TargetTransform = character.Transform;
        }

        public void NextPointerChange(Pointer pointer)
        {
            RaidMapLoader.Instance.ActiveArea(pointer.Position);
        }

        public void FreeCamera()
        {
            CameraController.Instance.CamFree();
        }
    }
}
