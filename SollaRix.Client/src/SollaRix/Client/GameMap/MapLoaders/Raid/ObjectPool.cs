/*
 * Groups the GameObjects placed at one grid cell so they can be shown or hidden together and the
 * traps among them rearmed. Objects are added and removed one at a time. Any object with a
 * TrapControllerBase also registers that controller's ArmTrap as a rearm action. Setting Active
 * calls SetActive on each object that still exists, but only when the value actually changes.
 */
using System;
using System.Collections.Generic;
using SollaRix.Client.Mechanics.TrapControllers;
using SollaRix.Services;
using UnityEngine;

namespace SollaRix.Client.GameMap.MapLoaders.Raid
{
    internal sealed class ObjectPool
    {
        private readonly List<GameObject> _objects;
        private readonly List<Action> _rearmTrapActions;
        /// <summary>
        /// Starts true, so the first change that has any effect is setting Active to false.
        /// </summary>
        private bool _active = true;
        private readonly IntVector2 _position;


        public ObjectPool(IntVector2 vector)
        {
            _position = vector;
            _objects = new List<GameObject>();
            _rearmTrapActions = new List<Action>();
        }

        public bool Active
        {
            set
            {
                if (_active == value)
                {
                    return;
                }

                _active = value;

                if (value)
                {
                    ActivateObjects();
                }
                else if (_objects != null)
                {
                    DeactivateObjects();
                }
            }
        }

        public bool PosEquals(IntVector2 pos)
        {
            return _position == pos;
        }

        public void AddInstance(GameObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // Adding marks the pool active without touching objects already in it, so a later
            // Active = false also reaches the new object.
            _active = true;

            TrapControllerBase trapController = obj.GetComponent<TrapControllerBase>();
            if (trapController != null)
            {
                _rearmTrapActions.Add(trapController.ArmTrap);
            }

            _objects.Add(obj);
        }

        public void RemoveInstance(GameObject obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            TrapControllerBase trapController = obj.GetComponent<TrapControllerBase>();
            if (trapController != null)
            {
                // Removal works because a new delegate for the same controller and method compares
                // equal to the stored one.
                _rearmTrapActions.Remove(trapController.ArmTrap);
            }

            _objects.Remove(obj);
        }

        public void RearmTraps()
        {
            for (int i = 0, iMax = _rearmTrapActions.Count; i < iMax; i++)
            {
                Action act = _rearmTrapActions[i];
                if (act != null)
                {
                    act();
                }
            }
        }

        /// <summary>
        /// Only drops references; objects are neither deactivated nor destroyed.
        /// </summary>
        public void Clear()
        {
            _objects.Clear();
            _rearmTrapActions.Clear();
        }

        private void ActivateObjects()
        {
            foreach (GameObject obj in _objects)
            {
                // Destroyed Unity objects compare equal to null and are skipped.
                if (obj == null)
                {
                    continue;
                }

                obj.SetActive(true);
            }
        }

        private void DeactivateObjects()
        {
            foreach (GameObject obj in _objects)
            {
                if (obj == null)
                {
                    continue;
                }

                obj.SetActive(false);
            }
        }
    }
}
