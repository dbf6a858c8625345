/*
 * Places tutorial collider prefabs on the map or, with BoolArg1 true, destroys every one placed so
 * far. Placed objects go into one static list shared by all instances, so a clearing command also
 * removes colliders made by other commands. A placed collider takes the marker library from the
 * links and sits at the grid cell given by IntArg1 and IntArg2.
 */
using System.Collections.Generic;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandPlaceTutorialCollider : BaseCommand, ITutorialCommand
    {
        private readonly IMarkerStaticLibrary _library;
        private GameObject _collider;

        public CommandPlaceTutorialCollider(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _library = links.MarkerLibrary;
        }


        /// <summary>
        /// Static, so the list outlives each command and is shared across all of them; access goes
        /// through the Colliders property.
        /// </summary>
        private static IList<GameObject> _colliders = new List<GameObject>();

        void ITutorialCommand.Execute()
        {
            if (_args.BoolArg1)
            {
                foreach (var gameObject in Colliders)
                {
                    gameObject.Destroy();
                }
                Colliders.Clear();
                // The list is dropped after clearing, and the Colliders getter builds a new empty
                // one on the next use.
                Colliders = null;
                _isDone = true;
                return;
            }


            // StringArg1 is a Resources path; any load or setup failure below is logged, and the
            // command still finishes.
            var prefab = Resources.Load(_args.StringArg1);
            if (prefab == null)
            {
                Debug.LogError("Cant load prefab with name = " + _args.StringArg1);
                _isDone = true;
                return;
            }

            // The cast gives null when the instantiated object is not a GameObject.
            _collider = Object.Instantiate(prefab) as GameObject;
            if (_collider == null)
            {
                Debug.LogError("Cant find prefab");
                _isDone = true;
                return;
            }

            var marker = _collider.GetComponent<TutorialMarkerComponent>();
            if (marker == null)
            {
                Debug.LogError("Cant find marker on prefab");
                _isDone = true;
                return;
            }

            marker.Library = _library;

            // Grid cell to world position: cell (3, 5) lands at x = 3 * SizeTile.X, y = 0, z = 5 *
            // SizeTile.Z.
            _collider.transform.position = 
                new Vector3(GameConst.SizeTile.X*_args.IntArg1, 0, GameConst.SizeTile.Z*_args.IntArg2);

            Colliders.Add(_collider);
            _isDone = true;
        }



        void ITutorialCommand.Undo()
        {
            if (_collider == null)
            {
                return;
            }
            // Undo removes only this command's own collider from the shared list before destroying
            // it.
            Colliders.Remove(_collider);
            _collider.Destroy();
        }



        private static IList<GameObject> Colliders
        {
            get
            {
                return _colliders ?? (_colliders = new List<GameObject>());
            }
            set { _colliders = value; }
        }
    }
}
