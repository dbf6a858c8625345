/*
 * Shows an NGUI sprite given as "AtlasName.SpriteName". Atlases come from an AtlasHolder asset
 * loaded once from Resources. The last atlas used is cached so consecutive icons from the same
 * atlas skip the search. Every failure logs an error and falls back once to the DummyIconInfo
 * icon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Client.Extensions.AtlasTools
{
    public class AtlasHolder : ScriptableObject
    {
        /// <summary>
        /// Serialized list of atlases. The static cache refers to this list from the loaded asset.
        /// </summary>
        public List<UIAtlas> AtlasCollection;
        private const string DummyAtlasPath = "Assets/Atlases/Traps/Traps.prefab";
        /// <summary>
        /// Fallback icon. It uses the same "Atlas.Sprite" format.
        /// </summary>
        private const string DummyIconInfo = "Traps.buildCancelButton";
        private const string AssetPath = "Assets/Resources/AtlasHolder.asset";

        /// <summary>
        /// Null until the first successful load. After that, later calls do not touch Resources.
        /// </summary>
        private static List<UIAtlas> _atlasCollection;
        /// <summary>
        /// Shared by all calls.
        /// </summary>
        private static UIAtlas _lastUsedAtlas;

        public static void ShowIcon(UISprite icon, string iconInfo, bool snap = true)
        {
            if(_atlasCollection == null)
            {
                var atlasHolder = Resources.Load<AtlasHolder>("AtlasHolder");

                // Returns without any fallback. The next call tries to load the asset again.
                if(atlasHolder == null)
                {
                    Debug.LogError("AtlasHolder asset not found in resources!");

                            return;
                }

                _atlasCollection = atlasHolder.AtlasCollection;
            }

            if (string.IsNullOrEmpty(iconInfo))
            {
                Debug.LogError("Icon Information missing");
                ShowDefaultIcon(icon, iconInfo, snap);
                return;
            }

            // Needs exactly one dot. For example, "Traps.buildCancelButton" splits into atlas
            // "Traps" and sprite "buildCancelButton", while "A.B.C" fails.
            var splitted = iconInfo.Split('.');
            if (splitted.Length != 2)
            {
                Debug.LogError("Icon Information is in unknown format");
                ShowDefaultIcon(icon, iconInfo, snap);
                return;
            }

            var atlasName = splitted[0];
            var iconName = splitted[1];

            // The search runs only when the cached atlas is missing or has a different name.
            if (_lastUsedAtlas != null)
            {
                if (_lastUsedAtlas.name != atlasName)
                    FindAtlas(atlasName);
            }
            else
            {
                FindAtlas(atlasName);
            }

            if (_lastUsedAtlas == null)
            {
                Debug.LogError("Atlas not found");
                ShowDefaultIcon(icon, iconInfo, snap);
                return;
            }

            // The atlas is assigned before the sprite is checked. On a missing sprite the icon
            // keeps this atlas until the fallback reassigns it.
            icon.atlas = _lastUsedAtlas;
            if(_lastUsedAtlas.GetSprite(iconName) == null)
            {
                Debug.LogError("Sprite not found : " + iconName);
                ShowDefaultIcon(icon, iconInfo, snap);
                return;
            }

            icon.spriteName = iconName;
            // With snap the sprite becomes Simple and MakePixelPerfect resizes the widget to the
            // sprite's pixel size.
            if (snap)
            {
                icon.type = UIBasicSprite.Type.Simple;
                icon.MakePixelPerfect();
            }
        }

        private static void ShowDefaultIcon(UISprite icon, string iconInfo, bool snap)
        {
            // Guards the recursion: if the fallback icon itself fails, no further attempt is made.
            if (iconInfo != DummyIconInfo)
                ShowIcon(icon, DummyIconInfo, snap);
        }

        private static void FindAtlas(string atlasName)
        {
            // Takes the first atlas whose name matches. When none match, _lastUsedAtlas is left
            // unchanged.
            foreach(var atlas in _atlasCollection)
            {
                if(atlas.name == atlasName)
                {
                    _lastUsedAtlas = atlas;
                    return;
                }
            }
        }
    }
}
