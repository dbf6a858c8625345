/*
 * Global registry of asset collections built from the catalog in AssetsManager.Instance.Assets.
 * LoadFromAssets fills each property once. GetCollection picks one of the four tile-type
 * collections. Every property stays null until LoadFromAssets runs.
 */
using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Collections.Syncronized.Providers;
using SollaRix.Client.Collections.Syncronized.Providers.Assets;

namespace SollaRix.Client.Collections.Syncronized
{
	using SollaRix.Client.Collections.Catalogs;

	public static class SyncAssetCollections
	{
		/// <summary>
		/// Setters are private. Only LoadFromAssets assigns these properties.
		/// </summary>
		public static SyncAssetCollection Characters { get; private set; }

		public static SyncAssetCollection Tiles { get; private set; }

		public static SyncAssetCollection Traps { get; private set; }

		public static SyncAssetCollection Buildings { get; private set; }

		public static SyncAssetCollection RoadBlocks { get; private set; }

        public static SyncAssetCollection Skyboxes { get; private set; }
        
        public static LayoutsCollection Layouts { get; private set; }
        
        public static SyncAssetCollection ResourceLayouts { get; private set; }
        
        public static SyncAssetCollection ResourceSacks { get; private set; }
        
        public static SyncAssetCollection Riggers { get; private set; }
        
        public static SyncAssetCollection RuinedTraps { get; private set; }
        
        public static SyncAssetCollection ChampionGraves { get; private set; }

		/// <summary>
		/// Covers only Tile, Trap, Building and RoadBlock. Any other TileType throws
		/// NotImplementedException. Before loading, this returns null.
		/// </summary>
		public static SyncAssetCollection GetCollection(TileType type)
		{
			switch (type)
			{
				case TileType.Tile:
					return Tiles;
				case TileType.Trap:
					return Traps;
				case TileType.Building:
					return Buildings;
				case TileType.RoadBlock:
					return RoadBlocks;
				default:
					throw new NotImplementedException(type.ToString());
			}
		}

		/// <summary>
		/// Builds only the properties that are still null, so repeated calls keep the existing
		/// instances. If one constructor throws, for example on a missing catalog array, the
		/// properties built before it stay set. Those after it stay null, and the next call retries
		/// only those.
		/// </summary>
		public static void LoadFromAssets()
		{
            AssetsCatalogObject assets = AssetsManager.Instance.Assets;

            if(Buildings == null)
            {
                // Paired collections serve both runner and city prefabs through
                // DefaultPrefabProvider.
                Buildings = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.Buildings));
            }
            if(Tiles == null)
            {
                Tiles = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.Tiles));
            }    
            if(Traps == null)
            {
                Traps = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.Traps));
            }    
            if(RoadBlocks == null)
            {
                RoadBlocks = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.Roadblocks));
            }
            if(Skyboxes == null)
            {
                Skyboxes = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.Skyboxes));
            }
            if(Layouts == null)
            {
                Layouts = LayoutsCollection.LoadFromAssets(AssetsManager.Instance.Assets.Layouts);
            }
            if(Characters == null)
            {
                // Characters and ResourceLayouts serve Runner mode only. ResourceSacks, Riggers
                // and ChampionGraves below serve CityBuilder only, and other requests log an
                // error.
                Characters    = new SyncAssetCollection(new SingleModeCatalogAssetsProvider(assets.Characters, PrefabMode.Runner, "Characters"));
            }
            if(ResourceLayouts == null)
            {
                ResourceLayouts    = new SyncAssetCollection(new SingleModeCatalogAssetsProvider(assets.ResourceLayouts, PrefabMode.Runner, "Resource layouts"));
            }
            if(ResourceSacks == null)
            {
                ResourceSacks = new SyncAssetCollection(new SingleModeCatalogAssetsProvider(assets.ResourceSacks, PrefabMode.CityBuilder, "Resource sacks"));
            }
            if(Riggers == null)
            {
                Riggers    = new SyncAssetCollection(new SingleModeCatalogAssetsProvider(assets.Riggers, PrefabMode.CityBuilder, "Riggers"));
            }
            if(RuinedTraps == null)
            {
                RuinedTraps = new SyncAssetCollection(new PairedCatalogAssetsProvider(assets.RuinedTraps));
            }
            if(ChampionGraves == null)
            {
                ChampionGraves = new SyncAssetCollection(new SingleModeCatalogAssetsProvider(assets.ChampionGraves, PrefabMode.CityBuilder, "Champion graves"));
            }
		}
	}
}
