using ProtoBuf;

using SollaRix.Services.Containers;

using SollaRix.Services.Containers.TowerBuildings.States;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Enums.TowerBuildings;

using System;

namespace SollaRix.Services.Containers.TowerBuildings.Catalog
{
    /// <summary>
    /// protobuf-net's ImplicitFields.AllPublic numbers public members in alphabetical order of
    /// their names. Renaming, adding or removing a public field or property here can therefore
    /// shift the wire tags, and client and server must be rebuilt together.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class TbCatalogItemContainer : SollaRix.Services.Interfaces.IContainer
    {
        /// <summary>
        /// идентификатор посторойки в каталоге построек
        /// </summary>
        public int TowerBuildingId;

        /// <summary>
        /// уровень постройки
        /// </summary>
        public int Level;

        /// <summary>
        /// заголовок
        /// </summary>
        public string Title;

        /// <summary>
        /// цена покупки
        /// </summary>
        public int BuildPrice;

        /// <summary>
        /// время строительства
        /// </summary>
        public TimeSpan BuildTime;

        /// <summary>
        /// получаемый опыт
        /// </summary>
        public int ExpirienceGained;

        /// <summary>
        /// цена ускорения
        /// </summary>
        public int BoostPrice;

        /// <summary>
        /// тип ресурса для ускорения
        /// </summary>
        public int BoostPriceResourceTypeId;

        /// <summary>
        /// тип ресурса для покупки
        /// </summary>
        public int BuildPriceResourceTypeId;

        /// <summary>
        /// ёмкость хранилища ресурса
        /// </summary>
        public int ResourceCapacity;

        /// <summary>
        /// ёмкость золотого хранилища
        /// </summary>
        public int GoldCapacity;

        /// <summary>
        /// ёмкость хранилища маны
        /// </summary>
        public int ManaCapacity;

        /// <summary>
        /// скорость производства ресурсов
        /// </summary>
        public int ResourceProductionRate;

        /// <summary>
        /// Serialized like the other public fields. Being public, it also takes part in the
        /// alphabetical tag numbering.
        /// </summary>
        public int NextLevelId;

        /// <summary>
        /// индекс последовательности
        /// </summary>
        public int SequenceIndex;

        /// <summary>
        /// требуемый уровень домика
        /// </summary>
        public int TowerHouseLevel;

        /// <summary>
        /// количество (на сколько клеток хватит начального кол-ва ресурса)
        /// </summary>
        public int Quantity;

        /// <summary>
        /// тип ресурса здания
        /// </summary>
        public int ResourceTypeId;

        /// <summary>
        /// тип постройки
        /// </summary>
        public TbTypes TowerBuildingType;

        /// <summary>
        /// тип ресурса которым производится
        /// </summary>
        [ProtoIgnore]
        public ResourceTypes ResourceType
        {
            // Derived only from TowerBuildingType, so it is never read from or written to the
            // wire. Mines and storages map to their resource; every other building type yields
            // Unknown.
            get
            {
                // Gold and mana each have a mine and a storage, so two cases lead to the same
                // resource. A new producing type needs its own case here, or it falls through to
                // Unknown.
                switch (TowerBuildingType)
                {
                    case TbTypes.GoldMine:
                        return ResourceTypes.Gold;
                    case TbTypes.ManaMine:
                        return ResourceTypes.Mana;
                    case TbTypes.GoldStorage:
                        return ResourceTypes.Gold;
                    case TbTypes.ManaStorage:
                        return ResourceTypes.Mana;
                    default:
                        return ResourceTypes.Unknown;
                }
            }
        }

        /// <summary>
        /// время ускорения строительства
        /// </summary>
        public TimeSpan BoostTime;

        /// <summary>
        /// тип ресурса для покупки
        /// </summary>
        [ProtoIgnore]
        public ResourceTypes BuildPriceResourceType
        {
            // A plain cast without range checks. An id with no matching ResourceTypes member comes
            // back as that raw number, not as Unknown.
            get
            {
                var x = (ResourceTypes)BuildPriceResourceTypeId;
                return x;
            }
        }
        /// <summary>
        /// Public, so it is serialized and counted in the alphabetical tag order, like the
        /// documented fields around it.
        /// </summary>
        public int OpponentLookupPrice;
        /// <summary>
        /// тип ресурса для поиска противника
        /// </summary>
        public int OpponentLookupPriceResourceTypeId;

        /// <summary>
        /// название постройки
        /// </summary>
        public string Name;

        /// <summary>
        /// описание постройки
        /// </summary>
        public string Description;

        /// <summary>
        /// иконка
        /// </summary>
        public string Icon;


        /// <summary>
        /// Auto-properties are public members too, so under AllPublic they are serialized alongside
        /// the fields.
        /// </summary>
        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// тип ресурса для восстановления (ремонта)
        /// </summary>
        public int RechargeResourceTypeId { get; set; }

        /// <summary>
        /// цена восстановления (ремонта)
        /// </summary>
        public int RechargePrice { get; set; }

        /// <summary>
        /// оборонительный рейтинг
        /// </summary>
        public float DefenceRating { get; set; }

        /// <summary>
        /// количество ресурса в клетке из которой добывается
        /// </summary>
        public int ResourceQuantityInTile { get; set; }

        /// <summary>
        /// можно ли сделать поворот
        /// </summary>
        public bool IsRotatable { get; set; }

        /// <summary>
        /// время ремонта
        /// </summary>
        public TimeSpan RepairTime { get; set; }

        /// <summary>
        /// Marked ProtoIgnore because it is computed from RepairTime. A zero or negative RepairTime
        /// makes the building count as indestructible; for example, 00:00:30 gives true and
        /// TimeSpan.Zero gives false.
        /// </summary>
        [ProtoIgnore]
        public bool IsDestructable
        {
            get
            {
                return this.RepairTime > TimeSpan.Zero;
            }
        }

        /// <summary>
        /// максимально доступная энергия у постройки
        /// (достаточная для сжигания нужного количества ресурса за один круг атаки)
        /// </summary>
        public float MaxEnergy { get; set; }

        /// <summary>
        /// скорость восстановления энергии
        /// </summary>
        public float EnergyRestoreSpeed { get; set; }

        /// <summary>
        /// минимальное значение потребления энергии в секунду
        /// </summary>
        public float EnergyMinBurnSpeed { get; set; }

        /// <summary>
        /// Lists only type and title so that catalog entries are easy to tell apart in logs.
        /// </summary>
        public override string ToString()
        {
            return $"type:{this.TowerBuildingType}; title:{this.Title}";
        }
    }
}
