// Stand-in for the game server: the reference data (catalogs, sequences, prices, properties) read from the JSON file shipped beside it.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.References.Chars;
using SollaRix.Services.Containers.References.CommonProperties;
using SollaRix.Services.Containers.References.Gems;
using SollaRix.Services.Containers.References.Raid;
using SollaRix.Services.Containers.References.Shield;
using SollaRix.Services.Containers.Sequences;
using SollaRix.Services.Containers.TowerBuildings.Catalog;
using SollaRix.Services.Containers.Traps;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.CommonProperties;
using SollaRix.Services.Gems;

namespace SollaRix.GameServer
{
    /// <summary>A building put on a map by the data file: catalog id, client id, cell and rotation.</summary>
    public sealed class Placement
    {
        public int CatalogId;
        public int ClientId;
        public int X;
        public int Z;
        public byte Rotation;
        public int Amount;
    }

    /// <summary>What a device's first login gets.</summary>
    public sealed class NewPlayerData
    {
        public int Gold;
        public int Mana;
        public int Crystals;
        public int Rating;
        public Placement[] Buildings = new Placement[0];
    }

    /// <summary>
    /// A PvE map: its general info, the buildings on it, and its way points, saved with the map as
    /// the client's map editor makes them from the buildings' layouts.
    /// </summary>
    public sealed class PveMapData
    {
        public int MapId;
        public string MapName;
        public int Gold;
        public int Mana;
        public int CompaignOrder;
        public Placement[] Buildings = new Placement[0];
        public SollaRix.Services.Pointer[] WayPoints = new SollaRix.Services.Pointer[0];
    }

    /// <summary>
    /// The reference data, held as the 002 containers the replies carry. Traps and ultimates name
    /// their data container by kind ("Floormines" → FloorminesTrapContainer, "Rage" → RageContainer).
    /// </summary>
    public sealed class ReferenceData
    {
        public TbCatalogItemContainer[] Catalog = new TbCatalogItemContainer[0];
        public SequenceItemContainer[] Sequences = new SequenceItemContainer[0];
        public ChampionTypeContainer[] ChampionTypes = new ChampionTypeContainer[0];
        public ChampionsCatalogEntryContainer[] Champions = new ChampionsCatalogEntryContainer[0];
        public UltimatesDataCatalogEntryContainer[] Ultimates = new UltimatesDataCatalogEntryContainer[0];
        public GemResSigmentItemContainer[] GemResourceSegments = new GemResSigmentItemContainer[0];
        public GemTimeSigmentItemContainer[] GemTimeSegments = new GemTimeSigmentItemContainer[0];
        public StorageRobberyLimitEntryContainer[] StorageLimits = new StorageRobberyLimitEntryContainer[0];
        public TowerBuildingCharItemContainer[] CharsInBuildings = new TowerBuildingCharItemContainer[0];
        public ShieldEntryContainer[] Shields = new ShieldEntryContainer[0];
        public CommonPropertEntryContainer[] CommonProperties = new CommonPropertEntryContainer[0];
        public TrapsDataCatalogEntryContainer[] Traps = new TrapsDataCatalogEntryContainer[0];
        public NewPlayerData NewPlayer = new NewPlayerData();
        /// <summary>
        /// Clients older than this are told to update from ClientUrl.
        /// </summary>
        public string MinClientVersion = "0.0";
        public string ClientUrl = "";
        public PveMapData[] PveMaps = new PveMapData[0];

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter() }
        };

        public static ReferenceData Load(string path)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var root = doc.RootElement;
                var data = new ReferenceData
                {
                    Catalog = Get<TbCatalogItemContainer>(root, "Catalog"),
                    Sequences = Get<SequenceItemContainer>(root, "Sequences"),
                    ChampionTypes = Get<ChampionTypeContainer>(root, "ChampionTypes"),
                    Champions = Get<ChampionsCatalogEntryContainer>(root, "Champions"),
                    GemResourceSegments = Get<GemResSigmentItemContainer>(root, "GemResourceSegments"),
                    GemTimeSegments = Get<GemTimeSigmentItemContainer>(root, "GemTimeSegments"),
                    StorageLimits = Get<StorageRobberyLimitEntryContainer>(root, "StorageLimits"),
                    CharsInBuildings = Get<TowerBuildingCharItemContainer>(root, "CharsInBuildings"),
                    Shields = Get<ShieldEntryContainer>(root, "Shields"),
                    CommonProperties = Get<CommonPropertEntryContainer>(root, "CommonProperties"),
                    PveMaps = Get<PveMapData>(root, "PveMaps"),
                };
                JsonElement e;
                if (root.TryGetProperty("NewPlayer", out e)) data.NewPlayer = e.Deserialize<NewPlayerData>(Options);
                if (root.TryGetProperty("MinClientVersion", out e)) data.MinClientVersion = e.GetString();
                if (root.TryGetProperty("ClientUrl", out e)) data.ClientUrl = e.GetString();
                if (root.TryGetProperty("Traps", out e))
                    data.Traps = e.EnumerateArray().Select(t =>
                    {
                        var entry = t.Deserialize<TrapsDataCatalogEntryContainer>(Options);
                        entry.TrapContainer = (ITrapDataContainer)Kind(t, typeof(ITrapDataContainer), "TrapContainer");
                        return entry;
                    }).ToArray();
                if (root.TryGetProperty("Ultimates", out e))
                    data.Ultimates = e.EnumerateArray().Select(u =>
                    {
                        var entry = u.Deserialize<UltimatesDataCatalogEntryContainer>(Options);
                        entry.UltimateContainer = (IUltimateDataContainer)Kind(u, typeof(IUltimateDataContainer), "Container");
                        return entry;
                    }).ToArray();
                // A sequence item takes its building type from the catalog, so the file names it once.
                foreach (var s in data.Sequences)
                {
                    var item = data.Item(s.TowerBuildingId);
                    if (item == null) throw new InvalidDataException("Sequence item " + s.Id + " names catalog id " + s.TowerBuildingId + ", which the catalog lacks");
                    s.TbType = item.TowerBuildingType;
                }
                return data;
            }
        }

        public TbCatalogItemContainer Item(int catalogId)
        {
            return Array.Find(Catalog, i => i.TowerBuildingId == catalogId);
        }

        /// <summary>The catalog item whose next level is the given one, or null for a first level.</summary>
        public TbCatalogItemContainer PreviousLevel(int catalogId)
        {
            return Array.Find(Catalog, i => i.NextLevelId == catalogId);
        }

        public ChampionsCatalogEntryContainer Champion(int id)
        {
            return Array.Find(Champions, c => c.Id == id);
        }

        public int IntProperty(CommonPropertyId id, int fallback)
        {
            var entry = Array.Find(CommonProperties, p => p.Id == id.ToString());
            int value;
            return entry != null && int.TryParse(entry.PropValue, out value) ? value : fallback;
        }

        public string Property(CommonPropertyId id, string fallback)
        {
            var entry = Array.Find(CommonProperties, p => p.Id == id.ToString());
            return entry != null ? entry.PropValue : fallback;
        }

        public GemsResourcesPriceLevel[] ResourcePriceLevels()
        {
            return GemResourceSegments.Select(s => new GemsResourcesPriceLevel { Resources = s.Resourses, Price = s.Gems }).ToArray();
        }

        public GemsPriceLevel[] TimePriceLevels()
        {
            return GemTimeSegments.Select(s => new GemsPriceLevel { TimeSpan = s.TimeSpan, Price = s.Gems }).ToArray();
        }

        private static T[] Get<T>(JsonElement root, string name)
        {
            JsonElement e;
            return root.TryGetProperty(name, out e) ? e.Deserialize<T[]>(Options) : new T[0];
        }

        /// <summary>Reads "Kind" (e.g. "Floormines") and the object under "Data" into the matching 002 container.</summary>
        private static object Kind(JsonElement entry, Type contract, string suffix)
        {
            JsonElement kind, body;
            if (!entry.TryGetProperty("Kind", out kind)) return null;
            string name = contract.Namespace + "." + kind.GetString() + suffix;
            Type type = contract.Assembly.GetType(name);
            if (type == null || !contract.IsAssignableFrom(type)) throw new InvalidDataException("No container " + name);
            return entry.TryGetProperty("Data", out body) ? body.Deserialize(type, Options) : Activator.CreateInstance(type);
        }
    }
}
