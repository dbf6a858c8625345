/*
 * Eases Time.timeScale down to FloatArg1 when BoolArg1 is set, or back up to 1 otherwise. It moves
 * one step per Execute call and finishes when the target is reached.
 */
namespace SollaRix.Client.Tutorial
{
    using UnityEngine;

    public sealed class CommandTimeSlow : BaseCommand, ITutorialCommand
    {
        public CommandTimeSlow(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
        }

        void ITutorialCommand.Execute()
        {
            var curr = Time.timeScale;

            if (_args.BoolArg1)
            {
                // Moves two units of scale per real second. For example, going from 1 to 0.2 takes
                // about 0.4 s, whatever the current time scale.
                curr -= 2f*Time.unscaledDeltaTime;
                if (curr <= _args.FloatArg1)
                {
                    curr = _args.FloatArg1;
                    _isDone = true;
                }
            }
            else
            {
                curr += 2f*Time.unscaledDeltaTime;
                if (curr >= 1f)
                {
                    curr = 1f;
                    _isDone = true;
                }
            }

            // Scales the physics step with time: 0.02 s at full speed, 0.01 s at scale 0.5.
            Time.fixedDeltaTime = (0.02f*curr);
            Time.timeScale = curr;
        }
    }
}
