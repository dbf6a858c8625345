using System.Collections.Generic;
using SollaRix.Client.Mechanics.Raid.Replay;

namespace SollaRix.Client.Mechanics.Raid.CommandsHandling
{
    /// <summary>
    /// Collects what the player asks for during one frame: input commands, a champion change and
    /// the end of the raid. The raid's policy takes the collected frame once per frame, carries it
    /// out and records it as the raid's history.
    /// </summary>
    public sealed class RaidCommandsMarshall
    {
        private readonly List<InputCommandType> _commands = new List<InputCommandType>();
        private string _championClass;
        private bool _isStrike;
        private bool _interruptRaid;

        public void SetCommand(InputCommandType command)
        {
            if (command == InputCommandType.None)
                return;
            _commands.Add(command);
        }

        /// <summary>
        /// A strike change starts the new champion's run at once; otherwise the new champion waits
        /// for the player to start it. A later change in the same frame replaces an earlier one.
        /// </summary>
        public void SetChampionChange(string championClass, bool isStrike)
        {
            _championClass = championClass;
            _isStrike = isStrike;
        }

        public void SetInterruptRaid()
        {
            _interruptRaid = true;
        }

        /// <summary>
        /// Returns what was collected since the last call as the given frame, or null when nothing
        /// was, and empties the marshall.
        /// </summary>
        internal RaidHistoryCollection.Frame TakeFrame(int frameIndex)
        {
            if (_commands.Count == 0 && _championClass == null && !_interruptRaid)
                return null;

            var frame = new RaidHistoryCollection.Frame(frameIndex)
                {
                    ChampionClass = _championClass,
                    StartRun = _isStrike,
                    Exit = _interruptRaid
                };
            frame.Commands.AddRange(_commands);

            Clear();
            return frame;
        }

        internal void Clear()
        {
            _commands.Clear();
            _championClass = null;
            _isStrike = false;
            _interruptRaid = false;
        }
    }
}
