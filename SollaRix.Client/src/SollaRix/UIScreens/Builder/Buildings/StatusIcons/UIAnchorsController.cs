/*
 * Attaches two empty child transforms to a building tile, one just beyond its first bounds corner
 * and one just beyond its second, for UI elements to anchor to. GetOrAttach adds the component on
 * first use and rebuilds any anchor that has gone missing. The status icon controllers use the top
 * anchor.
 */
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Buildings.StatusIcons
{
    public sealed class UIAnchorsController : MonoBehaviour
    {
        //--------------------------------------
        // Constants
        //--------------------------------------

        private const string TopAnchorName = "TopUIAnchor";
        private const string BottomAnchorName = "BottomUIAnchor";


        //--------------------------------------
        // Properties
        //--------------------------------------

        public Transform TopAnchor { get; private set; }

        public Transform BottomAnchor { get; private set; }


        //--------------------------------------
        // Methods
        //--------------------------------------

        public void Initialize(TileComponent tileComponent)
        {
            var bounds = tileComponent.GetBounds();

            // Both anchors are offset by half of SizeTileVector: it is added to the bounds[0]
            // position for the top anchor and subtracted from the bounds[1] position for the
            // bottom one.
            var topPosition = GameMath.RealPosition(bounds[0]) + GameConst.SizeTileVector / 2;
            var bottomPosition = GameMath.RealPosition(bounds[1]) - GameConst.SizeTileVector / 2;

            // Only missing anchors are created, so calling Initialize again leaves existing
            // anchors where they are even if the tile bounds have changed.
            if (TopAnchor == null)
            {
                TopAnchor = CreateAnchorTransform(tileComponent.transform, topPosition, TopAnchorName);
            }
            if (BottomAnchor == null)
            {
                BottomAnchor = CreateAnchorTransform(tileComponent.transform, bottomPosition, BottomAnchorName);
            }
        }

        public static UIAnchorsController GetOrAttach(TileComponent tileComponent)
        {
            var anchor = tileComponent.GetComponent<UIAnchorsController>();
            if (anchor == null)
            {
                anchor = tileComponent.gameObject.AddComponent<UIAnchorsController>();
                anchor.Initialize(tileComponent);
            }
            else if (anchor.TopAnchor == null || anchor.BottomAnchor == null)
            {
                anchor.Initialize(tileComponent);
            }
            return anchor;
        }

        private static Transform CreateAnchorTransform(Transform parentTransform, Vector3 position, string name)
        {
            var anchorTransform = new GameObject(name).transform;
            // The position is set in world space after parenting, so the anchor starts at the
            // computed world point and then moves with the tile.
            anchorTransform.parent = parentTransform;
            anchorTransform.position = position;
            anchorTransform.rotation = Quaternion.identity;
            anchorTransform.localScale = Vector3.one;

            return anchorTransform;
        }
    }
}
