/*
 * Finishes after FloatArg1 seconds of real time, counted from the second Execute call.
 */
namespace SollaRix.Client.Tutorial
{
    using UnityEngine;

    public sealed class CommandWaitingSeconds : BaseCommand, ITutorialCommand
    {
        private float _timeToWait;
        private bool _skipFirstFrame;
        public CommandWaitingSeconds(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _timeToWait = cmd.CommandArgs.FloatArg1;
        }

        void ITutorialCommand.Execute()
        {
            // The first call only arms the timer, so that frame's delta is not counted.
            if (!_skipFirstFrame)
            {
                _skipFirstFrame = true;
                return;
            }
            // Uses unscaled time, so a slowed time scale does not stretch the wait. For example,
            // 1.5 s at scale 0.5 still takes 1.5 s.
            _timeToWait -= Time.unscaledDeltaTime;
            if (_timeToWait <= 0f)
            {
                _isDone = true;
            }
        }
    }
}
