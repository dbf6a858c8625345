using SollaRix.Client.Character;
using SollaRix.Client.Character.InputHandling;
using SollaRix.Client.Mechanics.Raid.CommandsHandling;
using SollaRix.Client.Mechanics.Raid.Replay;

namespace SollaRix.Client.Mechanics.Raid.Modes
{
    /// <summary>
    /// How a raid's commands are obtained each frame; RaidControllerComponent hands every frame to
    /// the policy the raid was started with.
    /// </summary>
    public abstract class RaidPolicy
    {
        protected readonly RaidCommandsMarshall Marshall;

        protected RaidPolicy(RaidCommandsMarshall marshall)
        {
            Marshall = marshall;
            Marshall.Clear();
        }

        internal abstract void ProcessFrame(int frameIndex);

        /// <summary>
        /// Carries out one frame: the champion change, then the input commands, then the end of
        /// the raid. A strike change starts the new champion's run at once; after any other change
        /// the new champion waits, as at the raid's start, for the player to start it.
        /// </summary>
        protected static void Execute(RaidHistoryCollection.Frame frame)
        {
            if (frame.ChampionClass != null)
            {
                RaidController.Instance.SwitchCharacter(frame.ChampionClass);
                if (frame.StartRun)
                    CharacterManager.Instance.StartRun();
                else
                    CharacterManager.Instance.ActiveInputHandlingPolicy = RaidLaunchInputHandlingPolicy.Instance;
            }

            for (int i = 0; i < frame.Commands.Count; i++)
            {
                if (!CharacterManager.Instance.CharacterPresent)
                    break;
                CharacterManager.Instance.SetCommand(frame.Commands[i]);
            }

            if (frame.Exit)
                RaidController.Instance.InterruptRaid();
        }
    }
}
