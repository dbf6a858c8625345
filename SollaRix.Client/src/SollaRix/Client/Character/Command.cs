/*
 * A Command pairs an action type with an ultimate. The static instances cover every type except
 * activate, which carries a specific ultimate and is built when needed.
 */
using UnityEngine;

namespace SollaRix.Client.Character
{
    public struct Command
    {
        #region Fabrics
        public static Command nop = new Command (CommandType.nop, UnitController.Ultimates.Nothing);
        public static Command go = new Command (CommandType.go, UnitController.Ultimates.Nothing);
        public static Command up = new Command (CommandType.up, UnitController.Ultimates.Nothing);
        public static Command down = new Command (CommandType.down, UnitController.Ultimates.Nothing);
        public static Command left = new Command (CommandType.left, UnitController.Ultimates.Nothing);
        public static Command right = new Command (CommandType.right, UnitController.Ultimates.Nothing);
        public static Command deactivate = new Command (CommandType.deactivate, UnitController.Ultimates.Nothing);

        /// <summary>
        /// These checks use struct equality over both fields, so a go command carrying any ultimate
        /// other than Nothing does not pass IsGo. IsUltActivation checks the type alone.
        /// </summary>
        public static bool IsNop(Command cmd) { return cmd.Equals(nop); }
        public static bool IsGo(Command cmd) { return cmd.Equals(go); }
        public static bool IsUp(Command cmd) { return cmd.Equals(up); }
        public static bool IsDown(Command cmd) { return cmd.Equals(down); }
        public static bool IsLeft(Command cmd) { return cmd.Equals(left); }
        public static bool IsRight(Command cmd) { return cmd.Equals(right); }
        public static bool IsDeactivate(Command cmd) { return cmd.Equals(deactivate); }
        public static bool IsUltActivation(Command cmd) { return cmd.type == CommandType.activate; }
        #endregion

        /// <summary>
        /// The explicit values keep each type's number fixed even if members are reordered.
        /// </summary>
        public enum CommandType
        {
            nop = 0,
            go = 1,
            up = 2,
            down = 3,
            left = 4,
            right = 5,
            activate = 6,
            deactivate = 7
        }

        public CommandType type;

        public UnitController.Ultimates Ultimate;

        public Command(CommandType command, UnitController.Ultimates ultimate)
        {
            type = command;
            Ultimate = ultimate;
        }
    }
}
