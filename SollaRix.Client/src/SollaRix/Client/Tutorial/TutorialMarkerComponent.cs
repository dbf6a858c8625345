using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// Makes its object known to the tutorial. Once given a library it adds itself there under
    /// its hierarchy path, its type's full name and an index from 1 that tells apart objects on
    /// the same path, e.g. "UI Root/TutorialScreenSollaRix.Client.Tutorial.TutorialMarkerComponent1";
    /// it leaves the library when destroyed.
    /// </summary>
    public sealed class TutorialMarkerComponent : MonoBehaviour, IMarker
    {
        private IMarkerStaticLibrary _library;
        private string _key;

        public IMarkerStaticLibrary Library
        {
            set
            {
                Unregister();
                _library = value;
                Register();
            }
        }

        GameObject IMarker.Target
        {
            get { return gameObject; }
        }

        private void OnDestroy()
        {
            Unregister();
        }

        private void Register()
        {
            if (_library == null)
            {
                return;
            }

            var prefix = GetPath(transform) + GetType().FullName;
            var index = 1;
            while (_library.GameObjectMarkers.ContainsKey(prefix + index))
            {
                index++;
            }

            _key = prefix + index;
            _library.GameObjectMarkers.Add(_key, this);
        }

        private void Unregister()
        {
            if (_library != null && _key != null)
            {
                _library.GameObjectMarkers.Remove(_key);
            }

            _key = null;
        }

        private static string GetPath(Transform target)
        {
            var path = target.name;
            for (var parent = target.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }

            return path;
        }
    }
}
