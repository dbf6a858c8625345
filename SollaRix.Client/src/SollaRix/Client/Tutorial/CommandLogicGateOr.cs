/*
 * Runs two groups of tutorial commands side by side and completes as soon as either group does. On
 * the first Execute it takes the next IntArg1 commands from the tutorial table as group one and
 * the next IntArg2 commands as group two, wrapping each group in a GateExecutor. Every Execute
 * after that preparation calls Execute once on both gates; when either reports done, both are
 * undone and this gate finishes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandLogicGateOr : BaseCommand, ITutorialCommand
    {
        private bool _prepared = false;

        private readonly ITutorialTable _table;

        private ITutorialCommand GateA,GateB;

        private int _index1;
        private int _index2;

        private readonly IList<ITutorialCommand> _group1 = new List<ITutorialCommand>();
        private readonly IList<ITutorialCommand> _group2 = new List<ITutorialCommand>();


        public CommandLogicGateOr(ICommandRecord cmd,ITutorialCommandLinks links)
            :base(cmd)
        {
            _table = links.TutorialTable;
        }

        void ITutorialCommand.Execute()
        {
            if (!_prepared)
            {
                _prepared = true;
                PrepareCommands(_table);
                GateA = new GateExecutor(_group1);
                GateB = new GateExecutor(_group2);
            }

            if (_isDone)
            {
                return;
            }

            GateA.Execute();
            GateB.Execute();

            if (GateA.IsDone || GateB.IsDone)
            {
                // Both gates are undone, the finished one as well as the one still pending, before
                // this gate reports done.
                GateA.Undo();
                GateB.Undo();
                _isDone = true;
            }
        }



        private void PrepareCommands(ITutorialTable table)
        {
            // Commands are pulled in table order, so IntArg1 2 and IntArg2 1 send the next two
            // table commands to group one and the third to group two.
            for (int i = 0; i < _args.IntArg1; i++)
            {
                if (!table.HasComandsToExecute())
                {
                    // If the table runs out, the gate is marked done here, and the done check in
                    // Execute then skips both groups.
                    ReturnWithError();
                    return;
                }

                _group1.Add(table.GetNextCommand(false));
            }

            for (int i = 0; i < _args.IntArg2; i++)
            {
                if (!table.HasComandsToExecute())
                {
                    ReturnWithError();
                    return;
                }

                _group2.Add(table.GetNextCommand(false));
            }
        }

        private void ReturnWithError()
        {
            Debug.Log("Wrong params to execute");
            _isDone = true;         
        }
    }
}
