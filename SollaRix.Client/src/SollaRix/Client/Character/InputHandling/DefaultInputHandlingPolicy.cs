using SollaRix.Client.Mechanics.Raid.CommandsHandling;

namespace SollaRix.Client.Character.InputHandling
{
    /// <summary>
    /// The controls of a running champion: up jumps, down tumbles, left and right turn, a tap or
    /// the ultimate key starts the ultimate, and holding Space stands.
    /// </summary>
    public sealed class DefaultInputHandlingPolicy : IInputHandlingPolicy
    {
        public static readonly DefaultInputHandlingPolicy Instance = new DefaultInputHandlingPolicy();

        private DefaultInputHandlingPolicy()
        {
        }

        public void OnSwipeUp(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.Jump);
        }

        public void OnSwipeDown(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.Thumble);
        }

        public void OnSwipeLeft(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.LeftTurn);
        }

        public void OnSwipeRight(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.RightTurn);
        }

        public void OnSingleTap(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.UltStart);
        }

        public void OnStandDown(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.Stand);
        }

        public void OnStandUp(RaidCommandsMarshall marshall)
        {
        }

        /// <summary>
        /// A debugging aid: it goes straight to the character and is not recorded.
        /// </summary>
        public void OnDebuggingHalt(RaidCommandsMarshall marshall)
        {
            if (CharacterManager.Instance.CharacterPresent)
                CharacterManager.Instance.DebuggingHalt();
        }

        public void OnActivateUlt(RaidCommandsMarshall marshall)
        {
            marshall.SetCommand(InputCommandType.UltStart);
        }
    }
}
