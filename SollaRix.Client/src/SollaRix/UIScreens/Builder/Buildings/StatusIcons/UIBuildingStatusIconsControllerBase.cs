/*
 * Base for controllers that show pooled status icons over building tiles. Icons maps a tile id to
 * the icon currently shown for it. Pull hands out or reuses that icon and anchors it over the
 * tile, Push(TileComponent) returns it to the pool and drops the entry, and PushAll empties
 * everything. The template is deactivated in Awake and serves as the pool's prototype, and its
 * parent becomes the parent of every icon pulled.
 */
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions.EqualityComparers;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons
{
    public abstract class UIBuildingStatusIconsControllerBase : MonoBehaviour
    {
        //--------------------------------------
        // Serialized Fields
        //--------------------------------------

        [SerializeField]
        protected UIBuildingStatusIconControl Template;


        //--------------------------------------
        // Private fields
        //--------------------------------------

        protected Pool<UIBuildingStatusIconControl> Pool;
        /// <summary>
        /// Holds at most one icon per tile id; calling Pull with an id already present returns the
        /// same icon instead of taking another from the pool.
        /// </summary>
        protected readonly Dictionary<int, UIBuildingStatusIconControl> Icons =
            new Dictionary<int, UIBuildingStatusIconControl>(Int32EqualityComparer.Instance);


        //--------------------------------------
        // Unity Methods
        //--------------------------------------

        protected virtual void Awake()
        {
            if (Template == null)
            {
                Debug.LogError("Template reference missing!", this);
            }
            else
            {
                // Hidden so the template itself never appears as an icon.
                Template.gameObject.SetActive(false);
                Pool = new Pool<UIBuildingStatusIconControl>(Template);
            }
        }

        protected virtual void OnDestroy()
        {
            Pool.Clear();
            Icons.Clear();
        }

        protected void PushAll()
        {
            foreach (var pair in Icons)
            {
                var component = pair.Value;
                if (component != null)
                {
                    Push(component);
                }
            }

            // Push(control) does not touch Icons, so the dictionary is cleared once after the
            // loop; null entries are skipped but still cleared.
            Icons.Clear();
        }

        protected UIBuildingStatusIconControl Pull(TileComponent tileComponent)
        {
            UIBuildingStatusIconControl component;

            //if we do not have this icon - pull a new one and add it to dictionary
            if (!Icons.TryGetValue(tileComponent.Id, out component))
            {
                component = Pool.Pull();
                Icons[tileComponent.Id] = component;
            }

            //parent it to the anchor attached to the tileComponent. If there is no anchor - we attach one
            component.gameObject.SetActive(true);
            // Every pulled icon, new or reused, is reparented under the template's parent with
            // unit scale and re-anchored to the tile's top anchor, which GetOrAttach creates on
            // first use.
            component.transform.parent = Template.transform.parent;
            component.transform.localScale = Vector3.one;
            component.AnchorTo(GetTopAnchorTransform(tileComponent));

            return component;
        }

        protected void Push(TileComponent tileComponent)
        {
            //check, maybe there is not icon
            UIBuildingStatusIconControl statusControl;
            if (Icons.TryGetValue(tileComponent.Id, out statusControl))
            {
                Push(statusControl);
                Icons.Remove(tileComponent.Id);
            }
        }

        protected void Push(UIBuildingStatusIconControl control)
        {
            // The icon is deactivated and detached from its anchor before being returned, so a
            // pooled icon no longer follows any tile.
            control.gameObject.SetActive(false);
            control.AnchorTo(null);
            control.gameObject.SetActive(false);
            Pool.Push(control);
        }


        protected static Transform GetTopAnchorTransform(TileComponent tileComponent)
        {
            var anchor = UIAnchorsController.GetOrAttach(tileComponent);
            return anchor.TopAnchor;
        }
    }
}
