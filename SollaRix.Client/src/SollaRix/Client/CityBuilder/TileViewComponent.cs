/*
 * Standard tile view. It instantiates the normal prefab under the tile, keeps the projection
 * controller found in that hierarchy for rotation, and attaches the tile's supporting components:
 * the state controller on the tile and the FX controller on this view's object. The display hooks
 * do nothing here; BuildingViewComponent builds on this class.
 */
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.CityBuilder.Projections;
using SollaRix.Client.CityBuilder.TileView.Controllers;
using SollaRix.Client.Extensions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.CityBuilder
{
    public class TileViewComponent : ViewComponentBase
    {
        protected ProjectionControllerComponent ProjectionController { get; private set; }

        protected override void OnInitialize(TileComponent tileComponent, Object normalViewPrefab)
        {
            if (normalViewPrefab != null)
            {
                // Parented after instantiation, so the local transform is reset to sit on the tile
                // origin at unit scale.
                var go = (GameObject)Instantiate(normalViewPrefab);
                go.transform.parent = tileComponent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                ContentGameObject = go;
                // Searched in children as well as the root, unlike BasicViewComponent.
                ProjectionController = ContentGameObject.GetComponentInChildren<ProjectionControllerComponent>();
            }
            else
            {
                Debug.LogError(string.Format("Prefab not found for {0}!", tileComponent.Type));
            }

            // Controller installation
            TileStateController tileStateView = tileComponent.GetComponent<TileStateController>();
            // A newly added TileStateController runs Initialize in its Awake. An existing one must
            // rescan so the renderers of the view just added join its snapshot and property
            // changes.
            if (tileStateView == null)
            {
                tileComponent.gameObject.AddComponent<TileStateController>();
            }
            else
            {
                tileStateView.Initialize();
            }

            // Lives on this view component's object, not on the tile, and is reused when already
            // present.
            var buildingFXController = gameObject.GetComponent<Assets.Scripts.Client.FX.CityBuilder.BuildingFXController>()
                                       ?? gameObject.AddComponent<Assets.Scripts.Client.FX.CityBuilder.BuildingFXController>();

            if (buildingFXController == null)
            {
                Debug.LogError("Unable to add BuildingFXController");
                return;
            }

            if (normalViewPrefab is GameObject)
            {
                // Settings are read from the prefab asset, not from the instantiated copy; a
                // prefab without them gives no settings to UpdateSettings.
                var settings = (normalViewPrefab as GameObject).GetComponent<Assets.Scripts.Client.FX.CityBuilder.BuildingFXSettings>();
                buildingFXController.UpdateSettings(settings);

            }
        }

        protected override void OnDisplayRotation(byte rotation)
        {
            // Relies on the controller found during initialization.
            ProjectionController.Enable(rotation);
        }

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
    }
}
