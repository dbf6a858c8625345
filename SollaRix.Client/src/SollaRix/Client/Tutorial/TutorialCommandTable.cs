using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    /// <summary>
    /// The tutorial table asset, loaded from Resources as "TutorialCommandTable". It serves the
    /// InitCommands of the start group, which rebuild what the skipped groups would have set up,
    /// then the Commands of every group from the start group to the last.
    /// </summary>
    public sealed class TutorialCommandTable : ScriptableObject, ITutorialTable
    {
        [SerializeField]
        private CommandPack _pack;

        private int _startGroup;
        private ITutorialCommandFactory _factory;
        private readonly List<ICommandRecord> _records = new List<ICommandRecord>();
        private int _next;

        int ITutorialTable.StartGroup
        {
            set { _startGroup = value; }
        }

        void ITutorialTable.InitByFactory(IMarkerStaticLibrary library)
        {
            _factory = new TutorialCommandFactory(library, this);
            _records.Clear();
            _next = 0;

            if (_pack == null || _pack.Groups == null || _startGroup >= _pack.Groups.Count)
            {
                return;
            }

            AddRecords(_pack.Groups[_startGroup].InitCommands);
            for (var i = _startGroup; i < _pack.Groups.Count; i++)
            {
                AddRecords(_pack.Groups[i].Commands);
            }
        }

        bool ITutorialTable.HasComandsToExecute()
        {
            return _next < _records.Count;
        }

        /// <summary>
        /// Both the tutorial's run and a gate take from the same line, so a command a gate takes
        /// is skipped by the run.
        /// </summary>
        ITutorialCommand ITutorialTable.GetNextCommand(bool mainFlow)
        {
            return _factory.CreateCommand(_records[_next++]);
        }

        private void AddRecords(List<CommandRecord> records)
        {
            if (records != null)
            {
                _records.AddRange(records);
            }
        }
    }
}
