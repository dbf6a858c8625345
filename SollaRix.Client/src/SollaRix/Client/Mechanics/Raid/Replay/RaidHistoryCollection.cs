using System.Collections.Generic;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Mechanics.Raid.Replay
{
    /// <summary>
    /// The commands of a raid, frame by frame; only frames that carried commands are kept, in
    /// frame order.
    /// </summary>
    public sealed class RaidHistoryCollection
    {
        /// <summary>
        /// What happened in one frame, carried out in this order: the champion change, the input
        /// commands, then the end of the raid.
        /// </summary>
        public sealed class Frame
        {
            public readonly int Index;
            public string ChampionClass;
            public bool StartRun;
            public readonly List<InputCommandType> Commands = new List<InputCommandType>();
            public bool Exit;

            public Frame(int index)
            {
                Index = index;
            }
        }

        private readonly List<Frame> _frames = new List<Frame>();

        public int Count
        {
            get { return _frames.Count; }
        }

        public IEnumerable<Frame> Frames
        {
            get { return _frames; }
        }

        /// <summary>
        /// Frames must be added in frame order.
        /// </summary>
        public void Add(Frame frame)
        {
            _frames.Add(frame);
        }

        /// <summary>
        /// The recorded frame with the given index, or null.
        /// </summary>
        public Frame Get(int frameIndex)
        {
            int low = 0, high = _frames.Count - 1;
            while (low <= high)
            {
                int middle = (low + high) / 2;
                int index = _frames[middle].Index;
                if (index == frameIndex)
                    return _frames[middle];
                if (index < frameIndex)
                    low = middle + 1;
                else
                    high = middle - 1;
            }
            return null;
        }
    }
}
