/*
 * Maps the inputs of a champion waiting at the start onto a single command. Each handler either
 * calls SetCommand(InputCommandType.StartRun) on the marshall it is given or returns at once. No
 * fields are read or written, so the result depends only on which method is called.
 */
using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Character.InputHandling
{
    /// <summary>
    /// The controls while the champion waits at the start: any swipe, a tap or releasing Space
    /// starts the run; nothing else does anything.
    /// </summary>
    public sealed class RaidLaunchInputHandlingPolicy : IInputHandlingPolicy
    {
        /// <summary>
        /// The private constructor leaves this as the only instance. The class holds no state, so
        /// this one object can be handed to any champion.
        /// </summary>
        public static readonly RaidLaunchInputHandlingPolicy Instance = new RaidLaunchInputHandlingPolicy();

        private RaidLaunchInputHandlingPolicy()
        {
        }

        public void OnSwipeUp(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        public void OnSwipeDown(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        public void OnSwipeLeft(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        public void OnSwipeRight(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        public void OnSingleTap(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        /// <summary>
        /// Pressing is ignored; the run starts on the matching OnStandUp.
        /// </summary>
        public void OnStandDown(RaidCommandsMarshall marshall)
        {
        }

        public void OnStandUp(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.StartRun);
        }

        public void OnDebuggingHalt(RaidCommandsMarshall marshall)
        {
        }

        /// <summary>
        /// No ultimate can be fired before the run.
        /// </summary>
        public void OnActivateUlt(RaidCommandsMarshall marshall)
        {
        }
    }
}
