/*
 * Holds the development city editor's inspector state: the map name and size, the skybox and map
 * choices, and flags for whether editing has started and whether there are unsaved changes. On
 * Awake it loads the synced asset collections.
 */
using UnityEngine;

namespace SollaRix.Client.CityBuilder.DevelopmentEditor
{
    public sealed class CityEditorComponent : MonoBehaviour
    {
        public bool Started = false;
        public string MapName;
        public int MapCells;
        public string SkyboxType;
        public string[] SkyboxNames;
        public SollaRix.Services.MapFormats.v4.Map[] Maps;
        public string[] MapNames;
        public bool HaveChanges;
        /// <summary>
        /// Both selection indices start at -1, which lies outside any array index.
        /// </summary>
        public int SelectedSkyboxIndex = -1;
        public int SelectedMapIndex = -1;

        private void Awake()
        {
            Collections.Syncronized.SyncAssetCollections.LoadFromAssets();
        }
    }
}
