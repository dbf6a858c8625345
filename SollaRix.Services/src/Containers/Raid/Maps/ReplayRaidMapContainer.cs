using System;
using ProtoBuf;
using System.Collections.Generic;
using SollaRix.Services.Containers.Maps;
using SollaRix.Services.Containers.Raid.Replay;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;

/// <summary>
///     Контейнер описывающий местность атакущего для воспроизведения. По сути её модель
/// </summary>
namespace SollaRix.Services.Containers.Raid.Maps
{
    /// <summary>
    /// Serialized with protobuf-net using ImplicitFields.AllPublic, so field numbers come from the
    /// alphabetical order of public member names. Adding, renaming or removing a public member
    /// renumbers the others and breaks data written before the change.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ReplayRaidMapContainer : IContainer
    {
        /// <summary>
        ///  Id рейда (пустышки, при сохранении на клиенте должно перезаписаться)
        /// </summary>
        public int RaidId { get; set; }

        /// <summary>
        ///  Атакующий
        /// </summary>
        public ReplayPlayerInfoContainer Attacker { get; set; }

        /// <summary>
        ///  Кого атакуем
        /// </summary>
        public ReplayPlayerInfoContainer Defender { get; set; }

        /// <summary>
        ///  Ресурсы, пересекаемые во время атаки
        /// </summary>
        public ReplayResourcesListContainer Resources { get; set; }

        /// <summary>
        ///  Команды, запущенные в песочнице во время атаки
        /// </summary>
        public ReplayCommandFramesListContainer Commands { get; set; }

        /// <summary>
        ///  Ограбленные строения
        /// </summary>
        public List<RobberryContainer> LootedBuildings { get; set; }

        /// <summary>
        ///  Доступное золото у атакующего
        /// </summary>
        public int AvailableGold { get; set; }

        /// <summary>
        ///  Доступная мана у атакующего
        /// </summary>
        public int AvailableMana { get; set; }

        /// <summary>
        ///  Золото, хранимое в ратуше
        /// </summary>
        public int TownHallGold { get; set; }

        /// <summary>
        ///  Мана, хранимая в ратуше
        /// </summary>
        public int TownHallMana { get; set; }

        /// <summary>
        ///  Тайлы Ротблоков (постоянных)
        /// </summary>
        public Tile[] RoadblockTiles { get; set; }

        /// <summary>
        ///  Используемые на сражении чемпионы
        /// </summary>
        public int[] UsedChampions { get; set; }

        /// <summary>
        ///  Доступные на сражении чемпионы
        /// </summary>
        public int[] AvailableChampions { get; set; }

        /// <summary>
        ///  Размеры карты
        /// </summary>
        public CommonMapContainer CommonMap { get; set; }
        #region IContainer implementation

        /// <summary>
        /// Counts as a public member, so it takes part in the implicit field numbering like any
        /// other property.
        /// </summary>
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }

        #endregion
    }
}
