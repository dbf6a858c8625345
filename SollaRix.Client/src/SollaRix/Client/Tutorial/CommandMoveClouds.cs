/*
 * Shows or hides the clouds: BoolArg1 true shows them and waits for CloudsShown before finishing,
 * while false hides them and finishes at once.
 */
using Assets.Scripts.UIControllers;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandMoveClouds : BaseCommand, ITutorialCommand
    {
        private readonly CloudsController _cloudsController;
        private bool _started = false;

        public CommandMoveClouds(ICommandRecord cmd, ITutorialCommandLinks links)
            : base(cmd)
        {
            _cloudsController = links.CloudsController;
        }

        void ITutorialCommand.Execute()
        {
            // The guard turns repeat calls made while waiting for the event into no-ops, so the
            // clouds are shown and the handler is added only once.
            if (_started)
            {
                return;
            }

            _started = true;
            if (_args.BoolArg1)
            {
                // Subscribing before ShowClouds means that a CloudsShown event raised during that
                // call is still caught.
                _cloudsController.CloudsShown += CalBackClouds;
                _cloudsController.ShowClouds();
            }
            else
            {
                _cloudsController.HideClouds(3);
                _isDone = true;
            }
        }

        private void CalBackClouds()
        {
            if (_cloudsController != null)
            {
                _cloudsController.CloudsShown -= CalBackClouds;    
            }
            
            _isDone = true;
        }
    }
}
