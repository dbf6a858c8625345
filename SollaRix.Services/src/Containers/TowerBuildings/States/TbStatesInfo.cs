using ProtoBuf;

using SollaRix.Services.Containers;

using SollaRix.Services.Containers.TowerBuildings.States;
using SollaRix.Services.Enums;
using SollaRix.Services.Enums.Network;

using System;


namespace SollaRix.Services.Containers.TowerBuildings.States
{
    /// <summary>
    /// Totals of the resources across all buildings, together with the state entry for each
    /// building. The totals are long values, so sums larger than the int range of a single entry
    /// still fit.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TbStatesInfo : SollaRix.Services.Interfaces.IContainer
    {
        public TbStatesInfo()
        { }

        /// <summary>
        /// общее количество золота на шахтах
        /// </summary>
        public long TotalGoldAmount { get; set; }

        /// <summary>
        /// общее количество маны на шахтах)
        /// </summary>
        public long TotalManaAmount { get; set; }

        /// <summary>
        /// максимально возможная ёмкость хранилища
        /// </summary>
        public long CurrentGoldCapacity { get; set; }

        /// <summary>
        /// текущая ёмкость хранилища
        /// </summary>
        public long CurrentManaCapacity { get; set; }

        /// <summary>
        /// список состояний построек
        /// </summary>
        public TbStateEntry[] TbStateEntries { get; set; }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// Logs only the four totals; TbStateEntries is not listed.
        /// </summary>
        public override string ToString()
        {
            return $"total gold:{TotalGoldAmount}, total mana:{TotalManaAmount}, current gold capacity:{CurrentGoldCapacity}, current mana capacity:{CurrentManaCapacity}";
        }
    }
}
