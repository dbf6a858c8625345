/*
 * Bundles the design reference tables into one DesignDataContainer so they can travel in a single
 * message, and defines two list containers for gem resource and gem time segments. Every type
 * pairs its payload with a DebugMessage and an OpResult from the network enums. protobuf-net with
 * ImplicitFields.AllPublic serializes every public field and property, including the public field
 * StorageRobberyLimitEntryContainers.
 */
using System;
using System.Collections.Generic;
using SollaRix.Services.Enums.Network;
using SollaRix.Services.Interfaces;
using SollaRix.Services.Containers.References.Gems;
using SollaRix.Services.Containers.References.Chars;
using ProtoBuf;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.References.CommonProperties;
using SollaRix.Services.Containers.References.LevelsExperience;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Ultimates;
namespace SollaRix.Services.Containers.References
{
    /// <summary>
    /// With implicit fields, protobuf-net numbers members in alphabetical order of their names, so
    /// adding, removing or renaming a member can shift the tags of the others and break
    /// compatibility with peers built against a different member set.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields=ImplicitFields.AllPublic)]
    public class DesignDataContainer : IContainer
    {
        /// <summary>
        /// Unlike its neighbours this is a field rather than a property, but it is serialized all
        /// the same.
        /// </summary>
        public StorageRobberyLimitEntryContainer[] StorageRobberyLimitEntryContainers;
        public GemResSigmentItemContainer[] GemResSigmentItemContainers { get; set; }
        public GemTimeSigmentItemContainer[] GemTimeSigmentItemContainers { get; set; }
        public TowerBuildingCharItemContainer[] TowerBuildingCharItemContainers { get; set; }
        public ShieldEntryContainer[] ShieldEntryContainers { get; set; }
        public CommonPropertEntryContainer[] CommonPropertEntryContainersList { get; set; }
        public LevelsExperienceEntryContainer[] LevelsExperienceEntryContainers { get; set; }
        public TbCatalogItemContainer[] TbCatalogItemContainers { get; set; }
        public TrapsDataCatalogEntryContainer[] TrapsDataCatalogEntryContainers { get; set; }
        public ChampionTypeContainer[] ChampionTypeContainers { get; set; }
        public ChampionsCatalogEntryContainer[] ChampionsCatalogEntryContainers { get; set; }
        public UltimatesDataCatalogEntryContainer[] UltimatesDataCatalogEntryContainers { get; set; }        
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }        
    }
}

namespace SollaRix.Services.Containers.References.Gems
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GemResSigmentsInfoContainer : IContainer
    {
        /// <summary>
        /// This is a List, while DesignDataContainer holds an array of the same item type; both
        /// serialize as a repeated field.
        /// </summary>
        public List<GemResSigmentItemContainer> GemResSigmentItemContainers { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GemTimeSigmentsInfoContainer : IContainer
    {
        public List<GemTimeSigmentItemContainer> GemTimeSigmentItemContainers { get; set; }
        public string DebugMessage { get; set; }
        public OperationResult OpResult { get; set; }
    }
}
