/*
 * Records a tutorial raid as won. It picks a PvE map by campaign order, marks that map with three
 * stars, refreshes the map controller with the map list and reports a completed raid container
 * through the network logic. An empty map list is logged, and the command then finishes without
 * reporting anything.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UIControllers;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid;
using UnityEngine;

namespace SollaRix.Client.Tutorial
{
    public sealed class CommandSaveRaidProgress : BaseCommand, ITutorialCommand
    {
        private readonly MapController _mapController;
        private readonly NetworkLogic _networkLogic;
        private readonly PveMapsScenario _pveMapsScenario;


        public CommandSaveRaidProgress(ICommandRecord cmd, ITutorialCommandLinks links)
            :base(cmd)
        {
            _mapController = links.MapController;
            _networkLogic = links.NetworkLogic;
            _pveMapsScenario = links.PveMapsScenario;
        }

        void ITutorialCommand.Execute()
        {
            var maps = _pveMapsScenario.PveMapsInfo;

            if (!maps.Any())
            {
                Debug.LogError("Cant find PvE Map");
                _isDone = true;
                return;
            }

            // The first map is the fallback; when several maps share the wanted CompaignOrder, the
            // last one in the list wins.
            var setMap = maps[0];
            foreach (var map in maps)
            {
                if (map.CompaignOrder == _args.IntArg1)
                {
                    setMap = map;
                }
            }


            // Three stars are set on the chosen entry before the list is handed to
            // OnPveMapNamesAvailable below.
            setMap.StarsAmount = 3;

            // PlayerId carries the map id; the raid is reported with three stars, champion 1 as
            // the only champion used, and empty loot and grave lists.
            var container = new TotalRaidContainer
            {
                PlayerId = setMap.MapId,
                StarsAmount = 3,
                UsedChampions = new[] {1},
                LootedBuildings = new List<RobberryContainer>(),
                ChampionGraves = new List<ChampionGraveContainer>()
            };


            _mapController.OnPveMapNamesAvailable(_pveMapsScenario.PveMapsInfo);
            _networkLogic.Raid.RaidComplete(container);

            _isDone = true;
        }
    }
}
