/*
 * Waits for the tower building whose client id is IntArg1. It finishes once that building is in
 * the finished list and has no running operation of the kind named in StringArg1. The first
 * Execute parses the operation name; an unparsable name or Undefined ends the step at once with an
 * error log. Every call, including the first, then checks the Finished and Progress collections of
 * BuildingProcessScenario.
 */
namespace SollaRix.Client.Tutorial
{
    using System;
    using Network.Scenarios;
    using Services.Containers.TowerBuildings.Completed;
    using Services.Containers.TowerBuildings.Develop;
    using Services.Enums.TowerBuildings;
    using UnityEngine;

    public sealed class CommandWaitBuildingProcessEnd : BaseCommand, ITutorialCommand
    {
        private readonly BuildingProcessScenario _buildingProcessScenario;
        private bool _started;
        private TbOperations _parsedOp = TbOperations.Undefined;

        public CommandWaitBuildingProcessEnd(ICommandRecord cmd, ITutorialCommandLinks links) : base(cmd)
        {
            _buildingProcessScenario = links.BuildingProcessScenario;
        }

        void ITutorialCommand.Execute()
        {
            // Parsing happens only on the first call; _parsedOp keeps the result for later calls.
            if (!_started)
            {
                _started = true;
                _parsedOp = TbOperations.Undefined;
                try
                {
                    // Enum.Parse is case-sensitive here and throws on unknown names; the catch
                    // below logs this and ends the step.
                    _parsedOp = (TbOperations) Enum.Parse(typeof (TbOperations), _args.StringArg1);
                }
                catch (Exception ex)
                {
                    Debug.LogError("cant parse enum value from string = " + _args.StringArg1 + " " + ex.Message +
                                   ex.StackTrace);
                    _isDone = true;
                    return;
                }

                // A string that names Undefined itself parses fine but is rejected as well.
                if (_parsedOp == TbOperations.Undefined)
                {
                    Debug.LogError("cant parse enum value from string = " + _args.StringArg1);
                    _isDone = true;
                    return;
                }
            }

            // Done only when both checks agree. A building that is finished but still running an
            // operation of the parsed kind keeps the step waiting.
            if (IsBuildingExist() && !IsBuildingInProgress())
            {
                _isDone = true;
            }
        }

        /// <summary>
        /// Linear search of the finished buildings by client id; the first match ends the loop.
        /// </summary>
        private bool IsBuildingExist()
        {
            TbBuiltContainer c = null;
            foreach (var finished in _buildingProcessScenario.Finished)
            {
                if (finished.TowerBuildingClientId == _args.IntArg1)
                {
                    c = finished;
                    break;
                }
            }

            return c != null;
        }

        /// <summary>
        /// A running operation of a different kind on the same building counts as not in progress.
        /// </summary>
        private bool IsBuildingInProgress()
        {
            TBDevContainer container = null;
            foreach (var dev in _buildingProcessScenario.Progress)
            {
                if (dev.ClientId == _args.IntArg1)
                {
                    container = dev;
                    break;
                }
            }

            if (container != null)
            {
                return container.TbOperation==_parsedOp;
            }
            return false;
        }
    }
}
