/*
 * Carries the table of tower building catalog items, each a TbCatalogItemContainer, together with
 * the debug message and operation result shared by all containers. protobuf-net writes every
 * public member, numbering them implicitly, so renaming or adding public members changes the wire
 * layout.
 */
using System;

using ProtoBuf;

using SollaRix.Services.Enums.Network;
using SollaRix.Services.Containers.TowerBuildings.Catalog;

namespace SollaRix.Services.Containers.TowerBuildings.Catalog
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TbCatalogItemListContainer : SollaRix.Services.Interfaces.IContainer
    {
        public TbCatalogItemListContainer()
        { }

        /// <summary>
        /// таблица
        /// </summary>
        public TbCatalogItemContainer[] MinesTable { get; set; }

        public string DebugMessage { get; set; }

        public OperationResult OpResult { get; set; }

        /// <summary>
        /// A null DebugMessage prints as none, so the summary always has all three parts.
        /// </summary>
        public override string ToString()
        {
            // Reads MinesTable.Length, reporting zero when the array is not set.
            return $"<TbCatalogItemListContainer<count:{(MinesTable?.Length ?? 0)},OpResult:{OpResult},DebugMessage:{(this.DebugMessage ?? "none")}>";
        }
    }
}
