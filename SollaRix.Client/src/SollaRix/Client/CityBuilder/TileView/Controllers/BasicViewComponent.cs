/*
 * Builds a tile's view from one prefab with no state-specific visuals: the build, construction,
 * upgrade and ruined hooks do nothing. Initialization puts a copy of the prefab under the tile.
 * Rotation goes through the copy's root projection controller when it has one, and otherwise is
 * applied directly to its transform.
 */
using SollaRix.Client.CityBuilder.Projections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.CityBuilder.TileView.Controllers
{
    public sealed class BasicViewComponent : ViewComponentBase
    {
        private ProjectionControllerComponent _projectionController;

        protected override void OnDisplayBuild()
        {

        }

        protected override void OnDisplayConstruction()
        {

        }

        protected override void OnDisplayUpgrade()
        {

        }

        protected override void OnDisplayRuined()
        {

        }

        protected override void OnInitialize(TileComponent tileComponent, Object normalViewPrefab)
        {
            if (normalViewPrefab != null)
            {
                GameObject go = Instantiate(
                                    normalViewPrefab,
                                    Vector3.zero,
                                    Quaternion.identity) as GameObject;
                // Setting transform.parent keeps the world pose, so local position, rotation and
                // scale are reset afterwards to seat the view on the tile origin.
                go.transform.parent = tileComponent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                ContentGameObject = go;
                // Only the root object is searched; a null result makes rotation fall back to
                // setting the transform.
                _projectionController = ContentGameObject.GetComponent<ProjectionControllerComponent>();
            }
            else
            {
                Debug.LogError(string.Format("Prefab not found for {0}!", tileComponent.Type));
            }
        }

        protected override void OnDisplayRotation(byte rotation)
        {
            if (_projectionController != null)
            {
                _projectionController.Enable(rotation);
            }
            else
            {
                // Sets world rotation, so the content ignores any rotation of the tile itself.
                ContentGameObject.transform.rotation = GameMath.RealRotation(rotation);
            }
        }
    }
}
