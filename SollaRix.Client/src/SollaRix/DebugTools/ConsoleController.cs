using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.DebugTools
{
    /// <summary>
    /// In-game log console for debug builds. While enabled it keeps the last MaxEntries messages
    /// the game logs, and while show is set it draws them over the screen with a button that hides
    /// it again.
    /// </summary>
    public sealed class ConsoleController : MonoBehaviour
    {
        public bool show;

        [SerializeField]
        private int _maxEntries = 50;

        [SerializeField]
        private float _lineHeight = 20f;

        private readonly Queue<string> _entries = new Queue<string>();

        private void OnEnable()
        {
            Application.RegisterLogCallback(HandleLog);
        }

        private void OnDisable()
        {
            Application.RegisterLogCallback(null);
        }

        /// <summary>
        /// The oldest message goes once the queue is full, e.g. the 51st message drops the first.
        /// </summary>
        private void HandleLog(string condition, string stackTrace, LogType type)
        {
            _entries.Enqueue(type + ": " + condition);
            while (_entries.Count > _maxEntries)
            {
                _entries.Dequeue();
            }
        }

        private void OnGUI()
        {
            if (!show)
            {
                return;
            }

            if (GUI.Button(new Rect(10, 10, 200, _lineHeight), "Hide console"))
            {
                show = false;
                return;
            }

            var y = 10 + _lineHeight;
            foreach (var entry in _entries)
            {
                GUI.Label(new Rect(10, y, Screen.width - 20, _lineHeight), entry);
                y += _lineHeight;
            }
        }
    }
}
