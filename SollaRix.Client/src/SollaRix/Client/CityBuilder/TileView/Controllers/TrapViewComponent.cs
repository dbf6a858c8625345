/*
 * Adds a ruined model to the building view for traps. After base setup, TrapViewSettings on the
 * content names a ruined asset, which is instantiated, moved under the tile and disabled. The
 * build, construction and upgrade hooks run the base logic and then hide the ruined model. The
 * ruined hook hides the other three objects and shows only the ruined one.
 */
using SollaRix.Client.CityBuilder.Projections;
using SollaRix.Client.CityBuilder.ViewSettings;
using SollaRix.Client.Collections.Syncronized;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.CityBuilder.TileView.Controllers
{
    public sealed class TrapViewComponent : BuildingViewComponent
    {
        private ProjectionControllerComponent RuinedProjectionController { get; set; }

        protected override void OnInitialize(TileComponent tileComponent, Object normalViewPrefab)
        {
            base.OnInitialize(tileComponent,normalViewPrefab);

            var viewSettings = ContentGameObject.GetComponent<TrapViewSettings>();
            if (viewSettings != null && !string.IsNullOrEmpty(viewSettings.RuinedType))
            {
                // Looked up in the ruined-trap collection, separate from the riggers used by the
                // base class.
                SyncAsset syncAsset = SyncAssetCollections.RuinedTraps.GetItem(viewSettings.RuinedType);
                if (syncAsset != null)
                {
                    Object ruinedPrefab = Instantiate(
                        syncAsset.CityPrefab,
                        Vector2.zero,
                        Quaternion.identity
                        );

                    // The instantiated object is checked to be a GameObject before its controller
                    // is fetched.
                    var gameObj = ruinedPrefab as GameObject;
                    if (gameObj != null)
                    {
                        RuinedProjectionController = gameObj.GetComponent<ProjectionControllerComponent>();
                        // Parented after instantiation, so local position and rotation are reset
                        // to sit on the tile origin.
                        RuinedProjectionController.transform.parent = tileComponent.transform;
                        RuinedProjectionController.transform.localPosition = Vector3.zero;
                        RuinedProjectionController.transform.localRotation = Quaternion.identity;

                        RuinedProjectionController.Disable();
                    }
                }
                else
                {
                    Debug.LogError(string.Format(
                        "Ruined prefab {0} not found for {1}!",
                        viewSettings.RuinedType, tileComponent.Type), tileComponent);
                }
            }

            // Applies the built layout immediately. A direct call bypasses ViewComponentBase, so
            // State and StateChanged are not touched.
            OnDisplayBuild();
        }

        /// <summary>
        /// The ruined model is rotated together with the others, so it matches when shown.
        /// </summary>
        protected override void OnDisplayRotation(byte rotation)
        {
            base.OnDisplayRotation(rotation);
            if (RuinedProjectionController != null)
            {
                RuinedProjectionController.Enable(rotation);
            }
        }

        protected override void OnDisplayBuild()
        {
            base.OnDisplayBuild();
            if (RuinedProjectionController != null)
            {
                RuinedProjectionController.gameObject.SetActive(false);
            }
        }

        protected override void OnDisplayConstruction()
        {
            base.OnDisplayConstruction();
            if (RuinedProjectionController != null)
            {
                RuinedProjectionController.gameObject.SetActive(false);
            }
        }

        protected override void OnDisplayUpgrade()
        {
            base.OnDisplayUpgrade();
            if (RuinedProjectionController != null)
            {
                RuinedProjectionController.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Without a ruined model it returns at once and the previous layout stays. Base is not
        /// called, because its ruined layout would show the normal view.
        /// </summary>
        protected override void OnDisplayRuined()
        {
            if (RuinedProjectionController == null)
            {
                return;
            }

            ProjectionController.gameObject.SetActive(false);
            BuildingRiggerProjectionController.gameObject.SetActive(false);
            UpgradingRiggerProjectionController.gameObject.SetActive(false);
            RuinedProjectionController.gameObject.SetActive(true);
        }
    }
}
