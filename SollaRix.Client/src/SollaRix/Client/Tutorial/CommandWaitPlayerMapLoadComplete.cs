/*
 * Waits for PlayerIdentityScenario.PlayerMapAvailable, then polls at each frame end on a GameConst
 * coroutine until PlayerMapLoader has a MapContainer, and only then finishes. The first Execute
 * subscribes and the callback unsubscribes, so only the first available map starts the polling.
 */
namespace SollaRix.Client.Tutorial
{
    using System.Collections;
    using GameMap.MapLoaders.PlayerCastle;
    using Network.Scenarios;
    using Services.MapFormats.v4;
    using UnityEngine;

    public sealed class CommandWaitPlayerMapLoadComplete : BaseCommand, ITutorialCommand
    {
        private bool _started;
        private readonly PlayerIdentityScenario _playerIdentity;
        private readonly GameConst _gameConst;
        private readonly PlayerMapLoader _playerMapLoader;
        public CommandWaitPlayerMapLoadComplete(ICommandRecord cmd, ITutorialCommandLinks links):base(cmd)
        {
            _playerIdentity = links.PlayerIdentityScenario;
            _gameConst = links.GameConst;
            _playerMapLoader = links.PlayerMapLoader;
        }

        void ITutorialCommand.Execute()
        {
            if (_started)
            {
                return;
            }

            _started = true;
            _playerIdentity.PlayerMapAvailable += CallBack;
        }

        private void CallBack(Map map)
        {
            _playerIdentity.PlayerMapAvailable -= CallBack;
            // The Map argument is not used; completion depends on the loader's container instead.
            _gameConst.StartCoroutine(WaitForFrames());
        }

        private IEnumerator WaitForFrames()
        {
            // No time limit; the step stays pending while MapContainer is null.
            while (_playerMapLoader.MapContainer == null)
            {
                yield return new WaitForEndOfFrame();
            }

            _isDone = true;
        }
    }
}
