using System;
using ProtoBuf;
using System.Collections.Generic;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

namespace SollaRix.Services.Containers.Raid
{
    /// <summary>
    /// The raid result holds a mix of fields and properties. All public members of both kinds are
    /// numbered together in alphabetical order.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class TotalRaidContainer : IContainer
    {
        /// <summary>
        ///  Id рейда
        /// </summary>
        public int RaidId { get; set; }

        /// <summary>
        ///  Id игрока-атакующего
        /// </summary>
        public int PlayerId;

        /// <summary>
        /// Расстояние совершенной атакующим экспедиции
        /// </summary>
        public float DistanceTraveled;

        /// <summary>
        /// Затраченное для атаки время
        /// </summary>
        public float SpentTime;

        /// <summary>
        /// Количество звезд
        /// </summary>
        public int StarsAmount;

        /// <summary>
        ///  Полученное кол-во рейтинга
        /// </summary>
        public int ObtainedRating;

        /// <summary>
        ///  Полученный опыт
        /// </summary>
        public int ObtainedExpirience;

        /// <summary>
        ///  Чемпионы, использованные во время атаки
        /// </summary>
        public int[] UsedChampions;

        /// <summary>
        ///  Ограбленные строения
        /// </summary>
        public List<RobberryContainer> LootedBuildings;

        /// <summary>
        ///  Ресурсы, пересекаемые во время атаки
        /// </summary>
        public ReplayResourcesListContainer Resources;

        /// <summary>
        ///  Команды, запущенные в песочнице во время атаки
        /// </summary>
        public ReplayCommandFramesListContainer Commands;

        /// <summary>
        ///  Тайлы Ротблоков (постоянных)
        /// </summary>
        public Tile[] RoadblockTiles;

        /// <summary>
        ///  Id ратуши
        /// </summary>
        public int AttackerTownHallCatalogId;

        /// <summary>
        ///  Доступное золото у атакующего
        /// </summary>
        public int AvailableGold;

        /// <summary>
        ///  Доступно маны у атакующего
        /// </summary>
        public int AvailableMana;

        /// <summary>
        ///  Золото, хранимое в ратуше
        /// </summary>
        public int TownHallGold;

        /// <summary>
        ///  Мана, хранимая в ратуше
        /// </summary>
        public int TownHallMana;

        /// <summary>
        ///  Доступные на сражении чемпионы
        /// </summary>
        public int[] AvailableChampions;

        /// <summary>
        ///  Разрушенные на сражении здания
        /// </summary>
        public List<int> DamagedBuildingsClientIds;

        /// <summary>
        ///  Потерянные на сражении чемпионы
        /// </summary>
        public List<ChampionGraveContainer> ChampionGraves;

        /// <summary>
        ///  Размеры карты
        /// </summary>
        public CommonMapContainer CommonMap;

        /// <summary>
        ///  Энергия атакующего
        /// </summary>
        public float AttackerEnergy;

        /// <summary>
        ///  Максимальное количество энергии атакующего
        /// </summary>
        public float AttackerMaxEnergy;

        /// <summary>
        ///  Уровень ратуши атакующего
        /// </summary>
        public int AttackerTownHallLevel;


        #region IContainer implementation

        /// <summary>
        /// Sorts among the data fields by name, like every other public member.
        /// </summary>
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
