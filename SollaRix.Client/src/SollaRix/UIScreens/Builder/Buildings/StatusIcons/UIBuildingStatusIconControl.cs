/*
 * Drives one pooled status icon widget. It has a text label, an optional resource sprite chosen
 * from the serialized icon pairs, and a background whose top edge follows either the sprite
 * container or the label. Controllers set Text, call ShowResourceIcon or HideResourceIcon, and
 * anchor the whole widget to a tile through AnchorTo. Awake only reports missing references, and
 * the context menu entries let the layout be tried in the editor.
 */
using System;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons
{
    public sealed class UIBuildingStatusIconControl : MonoBehaviour
    {
        //--------------------------------------
        // Fields
        //--------------------------------------

        [SerializeField]
        private UIWidget _widget;
        [SerializeField]
        private UIWidget _backgroundWidget;
        [SerializeField]
        private UILabel _label;
        [SerializeField]
        private UIWidget _iconsContainer;
        /// <summary>
        /// Each entry maps a resource type to the sprite shown for it; entries with a null sprite
        /// are skipped.
        /// </summary>
        [SerializeField]
        private IconPair[] _icons;

        private string _text = string.Empty;

        /// <summary>
        /// Setting Text always stores the value, and shows it at once if a label is assigned.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set 
            {
                _text = value;
                if (_label != null)
                {
                    _label.text = value;
                }
                
            }
        }


        //--------------------------------------
        // Public methods
        //--------------------------------------

        public void ShowResourceIcon(ResourceTypes resourceType)
        {
            // With no icon pairs the method returns at once, so the background anchor is left
            // unchanged as well.
            if (_icons == null) return;

            foreach (var iconPair in _icons)
            {
                var sprite = iconPair.Sprite;
                if (sprite != null)
                {
                    // The sprite is activated only if its pair matches the requested type; sprites
                    // of every other type are turned off.
                    sprite.gameObject.SetActive(resourceType == iconPair.ResourceType);
                }
            }

            // Moving the background's top anchor onto the icons container stretches the background
            // up to the sprite row. SetDirty and ResetAnchors make the widget take up the new
            // target.
            _backgroundWidget.topAnchor.target = _iconsContainer.transform;

            _backgroundWidget.SetDirty();
            _backgroundWidget.ResetAnchors();
        }

        public void HideResourceIcon()
        {
            if (_icons == null) return;

            foreach (var iconPair in _icons)
            {
                var sprite = iconPair.Sprite;
                if (sprite != null)
                {
                    sprite.gameObject.SetActive(false);
                }
            }

            // With the sprites hidden, the background's top edge follows the label instead.
            _backgroundWidget.topAnchor.target = _label.transform;

            _backgroundWidget.SetDirty();
            _backgroundWidget.ResetAnchors();
        }

        public void AnchorTo(Transform transform)
        {
            // The base controller calls this with a tile's top anchor when it pulls an icon, and
            // with null when it returns the icon to the pool.
            _widget.SetAnchor(transform);
            _widget.ResetAnchors();
        }


        //--------------------------------------
        // Unity Methods
        //--------------------------------------

        private void Awake()
        {
            // Only the main widget falls back to a component on the same object; the other
            // references are just logged as missing.
            if (_widget == null)
            {
                _widget = GetComponent<UIWidget>();

                if (_widget == null)
                {
                    Debug.LogError("Widget reference missing!", this);
                }
            }

            if (_backgroundWidget == null)
            {
                Debug.LogError("BackgroundWidget reference missing!", this);
            }

            if (_label == null)
            {
                Debug.LogError("Label reference missing!", this);
            }

            if (_iconsContainer == null)
            {
                Debug.LogError("Widget reference missing!", this);
            }
        }


        //--------------------------------------
        // Private methods
        //--------------------------------------

        [ContextMenu("Show gold icon")]
        private void ShowGoldIcon()
        {
            ShowResourceIcon(ResourceTypes.Gold);
        }

        [ContextMenu("Hide icon")]
        private void HideIcon()
        {
            HideResourceIcon();
        }

        [ContextMenu("Update anchors")]
        private void UpdateAnchors()
        {
            _backgroundWidget.UpdateAnchors();
        }



        //--------------------------------------
        // Embedded type
        //--------------------------------------

        [Serializable]
        public class IconPair
        {
            public ResourceTypes ResourceType;

            public UISprite Sprite;
        }

    }
}
