using SollaRix.Client.Mechanics.Raid.Replay;
using SollaRix.Services.Enums.Raid;
using UnityEngine;

namespace SollaRix.Client.Mechanics.Raid.Modes
{
    /// <summary>
    /// Runs the raid frame by frame: each Update hands the frame to the raid's policy and counts
    /// the raid's time.
    /// </summary>
    public sealed class RaidControllerComponent : MonoBehaviour
    {
        /// <summary>
        /// Debugging aid: when set, the next raid replays the last recorded history instead of
        /// taking the player's input.
        /// </summary>
        public bool ReplayHistory;

        private RaidPolicy _policy;
        private bool _running;
        private int _frame;

        /// <summary>
        /// The history of the last raid played live.
        /// </summary>
        public static RaidHistoryCollection History { get; private set; }

        /// <summary>
        /// The policy of the current raid, or of the last one once it has stopped.
        /// </summary>
        public RaidPolicy Policy
        {
            get { return _policy; }
        }

        /// <summary>
        /// Seconds since the raid started; it stops counting when the raid stops.
        /// </summary>
        public float RaidTimeElapsed { get; private set; }

        public void StartRaid(RaidPolicy policy)
        {
            _policy = policy;
            _frame = 0;
            RaidTimeElapsed = 0;
            _running = true;
        }

        public void StopRaid()
        {
            _running = false;

            var processPolicy = _policy as RaidProcessPolicy;
            if (processPolicy != null)
                History = processPolicy.History;
        }

        private void Update()
        {
            if (!_running)
                return;

            RaidTimeElapsed += Time.deltaTime;
            _policy.ProcessFrame(_frame);
            _frame++;

            // A replay from the battle log lasts as long as the raid it shows ran (RaidTime, compared as
            // the float the raid's time was counted in).
            if (_running && RaidController.Instance.RaidClass == RaidClass.Replay && RaidTimeElapsed > (float)RaidController.Instance.RaidTime.TotalSeconds)
                RaidController.Instance.InterruptRaid();
        }
    }
}
