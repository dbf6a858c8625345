/*
 * Loads the asset catalog from Resources once, through a lazily created shared instance, and keeps
 * it cached. UnloadAllResources first raises two static events so subscribers can drop their
 * references, then asks Unity to unload unused assets.
 */
using System;
using SollaRix.Client.Collections.Catalogs;
using UnityEngine;

namespace SollaRix.Client.Collections
{
	public sealed class AssetsManager 
	{
		#region Consts

		private const string ResourcesPath = "AssetsCatalogData";

		#endregion

		#region Static fields, properties, constructor

		private static AssetsManager _instance;

		public AssetsManager()
		{
		}

		public static event Action EraseRunnerLinks;
		public static event Action EraseCitybuilderLinks;

		public static AssetsManager Instance
		{
			get { return _instance ?? (_instance = new AssetsManager()); }
		}

		#endregion

		#region Properties

		private AssetsCatalogObject _assets;
		public AssetsCatalogObject Assets
		{
			get
			{
				if (_assets == null)
				{
					// A missing resource and one of the wrong type both yield null and throw,
					// leaving the field null so the next access retries.
					_assets = Resources.Load(ResourcesPath, typeof (AssetsCatalogObject)) as AssetsCatalogObject;
					if (_assets == null)
					{
						throw new Exception("CAN'T LOAD ASSET CATALOG");
					}
				}
				return _assets;
			}
		}

		#endregion

	    public static void UnloadAllResources()
	    {
			// Raised before unloading, so references the subscribers drop no longer keep those
			// assets loaded.
			if(EraseRunnerLinks != null)
				EraseRunnerLinks();
			if (EraseCitybuilderLinks != null)
				EraseCitybuilderLinks();

            Resources.UnloadUnusedAssets();            
	    }

	}
}
