using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Replay;

namespace SollaRix.Client.Mechanics.Raid.Modes
{
    /// <summary>
    /// Live play: carries out what the player asked for in each frame and records it in History.
    /// </summary>
    public sealed class RaidProcessPolicy : RaidPolicy
    {
        private readonly RaidHistoryCollection _history = new RaidHistoryCollection();

        public RaidProcessPolicy(RaidCommandsMarshall marshall)
            : base(marshall)
        {
        }

        public RaidHistoryCollection History
        {
            get { return _history; }
        }

        internal override void ProcessFrame(int frameIndex)
        {
            RaidHistoryCollection.Frame frame = Marshall.TakeFrame(frameIndex);
            if (frame == null)
                return;

            _history.Add(frame);
            Execute(frame);
        }
    }
}
