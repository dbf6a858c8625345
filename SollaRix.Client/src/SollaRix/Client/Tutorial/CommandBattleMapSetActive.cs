/*
 * Opens the battle map screen and finishes at once; Undo closes it again.
 */
using Assets.Scripts.UIScreens.BattleMap;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandBattleMapSetActive : BaseCommand, ITutorialCommand
    {
        private readonly BattleMapController _battleMapScreen;

        public CommandBattleMapSetActive(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _battleMapScreen = links.BattleMapController;
        }


        void ITutorialCommand.Execute()
        {
            _battleMapScreen.OpenScreeen();
            _isDone = true;
        }

        void ITutorialCommand.Undo()
        {
            // Undo closes the screen whether or not it was open before Execute ran.
            _battleMapScreen.CloseScreen();
        }
    }
}
