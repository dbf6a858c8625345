/*
 * Holds the obstacle categories set in the inspector as strings and answers whether a given
 * category is among them. The strings are parsed into Types once, on the first IsOfType call, and
 * the parsed list is reused afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
namespace SollaRix.Client.Mechanics.TrapControllers
{
    [System.Serializable]
    public class ObstacleSettings
    {
        /// <summary>
        /// Inspector strings are matched against these member names by Enum.Parse, which is
        /// case-sensitive in this overload, so each name must be spelled exactly.
        /// </summary>
        public enum Types
        {
            Destructable,

            Hidden,
            Shooting,

            FloorTrap,
            FlatTrap,
            WallTrap,
            HangingTrap,
            MissileTrap,

            EndOfRoad
        }
        [SerializeField]
        private List<string> _trapTypeNames;
        private List<Types> _trapTypes;

        /// <summary>
        /// Because of the cache, changes to _trapTypeNames after the first call are not seen. A
        /// misspelled name is logged and skipped while the remaining names still count. Duplicates
        /// are harmless, since only the presence of a match is tested.
        /// </summary>
        public bool IsOfType (Types type)
        {
            if (_trapTypes == null)
            {
                _trapTypes = new List<Types>();

                foreach (var trapTypeName in _trapTypeNames)
                {
                    try
                    {
                        _trapTypes.Add((Types)System.Enum.Parse(typeof(Types), trapTypeName));
                    }
                    catch
                    {
                        Debug.Log(string.Format("Cant recognize trap type: {0} - skipping", trapTypeName));
                    }
                }
            }
            return _trapTypes.FindIndex(inspected => inspected == type) != -1;
        }
    }
}
