namespace SollaRix.Client.Tutorial
{
    using Network;
    using Services.Containers.Credentials;
    using UnityEngine;

    /// <summary>
    /// Runs the tutorial table. The first player data from the server gives the profile state, the
    /// tutorial pointer that CommandSaveProgress writes; the table starts from it with the markers
    /// found in the scene. Each frame the current command is executed until it is done, and the
    /// commands after it that finish at once run in the same frame. When the table has no command
    /// left the activity stops itself.
    /// </summary>
    public sealed class TutorialActivity : IGameLogicActivity
    {
        private readonly GameLogic _gameLogic;
        private readonly NetworkLogic _networkLogic;

        private ITutorialTable _table;
        private ITutorialCommand _current;

        public TutorialActivity(GameLogic gameLogic, NetworkLogic networkLogic)
        {
            _gameLogic = gameLogic;
            _networkLogic = networkLogic;
        }

        void IGameLogicActivity.Start()
        {
            _networkLogic.Identity.GetPlayerDataResponse += OnPlayerData;
        }

        void IGameLogicActivity.Update()
        {
            if (_table == null)
            {
                return;
            }

            while (true)
            {
                if (_current == null)
                {
                    if (!_table.HasComandsToExecute())
                    {
                        _gameLogic.StopActivity(this);
                        return;
                    }

                    // A record the factory can't build gives null and is skipped.
                    _current = _table.GetNextCommand(true);
                    continue;
                }

                _current.Execute();
                if (!_current.IsDone)
                {
                    return;
                }

                _current = null;
            }
        }

        void IGameLogicActivity.Stop()
        {
            _networkLogic.Identity.GetPlayerDataResponse -= OnPlayerData;
            _table = null;
            _current = null;
        }

        private void OnPlayerData(PlayerContainer player)
        {
            _networkLogic.Identity.GetPlayerDataResponse -= OnPlayerData;

            IMarkerStaticLibrary library = new MarkerStaticLibrary();
            foreach (var marker in Object.FindObjectsOfType<TutorialMarkerComponent>())
            {
                marker.Library = library;
            }

            ICommandTableProvider provider = new CommandTableProvider(library);
            _table = provider.GetTable(player.ProfileState);
            if (_table == null)
            {
                _gameLogic.StopActivity(this);
            }
        }
    }
}
