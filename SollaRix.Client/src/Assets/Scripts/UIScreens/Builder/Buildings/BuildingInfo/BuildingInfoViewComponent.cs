/*
 * Shows a building's name and level and pins its container widget to an anchor transform under the
 * building. Awake captures the authored text of the level and context labels as string.Format
 * templates, so the text set in the scene defines the layout. Attach(TileComponent) finds or
 * creates a child named BuildingInfoAnchor and passes it to Attach(Transform), which retargets all
 * four sides of the widget's anchors. Show fills the labels, and Hide deactivates both the panel
 * and the context label.
 */
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Services;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.BuildingInfo
{
    public sealed class BuildingInfoViewComponent : MonoBehaviour
    {
        /// <summary>
        /// Used both to find an existing anchor child and to name a new one. After the first Attach
        /// on a tile, later calls reuse that child instead of creating another.
        /// </summary>
        public const string AnchorGameObjectName = "BuildingInfoAnchor";

        public UIWidget Container;
        public UILabel NameLabel;
        public UILabel LevelLabel;
        public UILabel ContextLabel;

        /// <summary>
        /// Templates read once from the labels' initial text. For example, a level label authored
        /// as "Level {0}" becomes "Level 3" after Show(name, 3). In the context template, {0} is
        /// the name and {1} is the level.
        /// </summary>
        private string _levelFormat;
        private string _contextFormat;

        private void Awake()
        {
            if(Container == null)
            {
                Container = GetComponent<UIWidget>();
                if(Container == null)
                {
                    Debug.LogError("Container reference missing!", this);
                }
            }
            if(NameLabel == null)
            {
                Debug.LogError("NameLabel reference missing!", this);
            }
            if(LevelLabel == null)
            {
                Debug.LogError("LevelLabel reference missing!", this);
            }
            else
            {
                // Must run before any Show, because Show overwrites the label text and the
                // template would otherwise be lost.
                _levelFormat = LevelLabel.text;
            }
            if(ContextLabel == null)
            {
                Debug.LogError("ContextLabel reference missing!", this);
            }
            else
            {
                _contextFormat = ContextLabel.text;
            }
        }

        public void Attach(TileComponent tileComponent)
        {
            var transform = tileComponent.transform;
            Transform t = null;
            for(var i = 0; i < transform.childCount; ++i)
            {
                var child = transform.GetChild(i);
                if(child.name.Equals(AnchorGameObjectName))
                {
                    t = child;
                    break;
                }
            }
            // Fallback anchor placed half a tile from the world position of the first bounds cell,
            // flattened to ground height. For example, a real position of (10, 2, 4) plus a half
            // tile of (1, 1, 1) gives (11, 0, 5).
            if(t == null)
            {
                var bounds = tileComponent.GetBounds();
                var pos = GameMath.RealPosition(bounds[0]) + GameConst.SizeTileVector/2;
                pos.y = 0;
                t = new GameObject(AnchorGameObjectName).transform;
                // Parenting makes the anchor follow the building and lets the child search above
                // find it next time.
                t.parent = tileComponent.transform;
                t.position = pos;
                t.rotation = Quaternion.identity;
                t.localScale = Vector3.one;
            }
            Attach(t);
        }

        public void Attach(Transform t)
        {
            Container.topAnchor.target = t;
            Container.leftAnchor.target = t;
            Container.rightAnchor.target = t;
            Container.bottomAnchor.target = t;
            // Recomputes the anchor relations so the new targets take effect.
            Container.ResetAnchors();
        }

        public void Show(string buildingName, int level)
        {
            gameObject.SetActive(true);
            if(NameLabel != null)
            {
                NameLabel.text = buildingName;
            }
            if(LevelLabel != null)
            {
                LevelLabel.text = string.Format(_levelFormat, level);
            }
            if(ContextLabel != null)
            {
                ContextLabel.gameObject.SetActive(true);
                ContextLabel.text = string.Format(_contextFormat, buildingName, level);
            }
        }

        /// <summary>
        /// Name-only variant. The level label is cleared, and the context label shows the raw name
        /// instead of going through its template.
        /// </summary>
        public void Show(string buildingName)
        {
            gameObject.SetActive(true);
            if (NameLabel != null)
            {
                NameLabel.text = buildingName;
            }
            if (LevelLabel != null)
            {
                LevelLabel.text = string.Empty;
            }
            if (ContextLabel != null)
            {
                ContextLabel.gameObject.SetActive(true);
                ContextLabel.text = buildingName;
            }
        }

        public void Hide()
        {
            // Unity's overloaded null check also catches a destroyed object.
            if(gameObject != null)
            {
                gameObject.SetActive(false);
            }
            // The context label is toggled on its own because both Show overloads reactivate it
            // explicitly.
            if (ContextLabel != null)
            {
                ContextLabel.gameObject.SetActive(false);
            }
        }
    }
}
