/*
 * Character manager mode that checks prefab names, instantiates prefabs at a position and
 * direction, configures characters with a shadow object, and handles pointer and camera changes.
 */
using SollaRix.Client;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.Character
{
    public interface ICharacterManagerMode
    {
        bool CheckPrefabName(string prefabName);
        Object Instantiate(string prefabName, Vector3 position, Vector3 direction);
        void ConfigureCharacter(UnitController character, out GameObject characterShadow);
        void NextPointerChange(Pointer pointer);
        void FreeCamera();
    }
}
