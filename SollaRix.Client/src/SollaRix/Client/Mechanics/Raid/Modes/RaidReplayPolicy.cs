using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Replay;

namespace SollaRix.Client.Mechanics.Raid.Modes
{
    /// <summary>
    /// Replay: carries out the recorded frames at the frames they were recorded in. The viewer's
    /// own input is dropped; only leaving the raid is honoured.
    /// </summary>
    public sealed class RaidReplayPolicy : RaidPolicy
    {
        private readonly RaidHistoryCollection _history;

        public RaidReplayPolicy(RaidCommandsMarshall marshall, RaidHistoryCollection history)
            : base(marshall)
        {
            _history = history;
        }

        internal override void ProcessFrame(int frameIndex)
        {
            RaidHistoryCollection.Frame live = Marshall.TakeFrame(frameIndex);

            RaidHistoryCollection.Frame frame = _history.Get(frameIndex);
            if (frame != null)
                Execute(frame);

            if (live != null && live.Exit && (frame == null || !frame.Exit))
                RaidController.Instance.InterruptRaid();
        }
    }
}
