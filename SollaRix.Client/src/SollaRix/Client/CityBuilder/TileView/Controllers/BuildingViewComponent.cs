/*
 * Extends the standard tile view with two rigger objects, one shown while a building is
 * constructed and one while it is upgraded. After the base view is created, BuildingViewSettings
 * on the content names the rigger types. Each type is looked up in the rigger asset collection,
 * instantiated under the tile and left inactive. Rotation is passed to the normal view and both
 * riggers, and each display hook chooses which of the three objects is active. Unless both riggers
 * exist, the display hooks change nothing.
 */
using SollaRix.Client.CityBuilder.ViewSettings;
using SollaRix.Client.Collections.Syncronized;
using UnityEngine;

namespace SollaRix.Client.CityBuilder.TileView.Controllers
{
    using Projections;

    public class BuildingViewComponent : TileViewComponent
    {
        /// <summary>
        /// Null when there are no settings or no type, or when the asset lacks a prefab or a root
        /// controller.
        /// </summary>
        protected ProjectionControllerComponent BuildingRiggerProjectionController { get; private set; }

        protected ProjectionControllerComponent UpgradingRiggerProjectionController { get; private set; }

        protected override void OnInitialize(TileComponent tileComponent, Object normalViewPrefab)
        {
            base.OnInitialize(tileComponent, normalViewPrefab);

            var viewSettings = ContentGameObject.GetComponent<BuildingViewSettings>();
            BuildingRiggerProjectionController = CreateRigger(
                tileComponent, 
                viewSettings, 
                viewSettings != null ? viewSettings.BuildingRiggerType : null);
            UpgradingRiggerProjectionController = CreateRigger(
                tileComponent, 
                viewSettings, 
                viewSettings != null ? viewSettings.UpgradingRiggerType : null);
        }

        /// <summary>
        /// Riggers are rotated even while inactive, so they already match when shown.
        /// </summary>
        protected override void OnDisplayRotation(byte rotation)
        {
            base.OnDisplayRotation(rotation);
            if (BuildingRiggerProjectionController != null)
            {
                BuildingRiggerProjectionController.Enable(rotation);
            }

            if (UpgradingRiggerProjectionController != null)
            {
                UpgradingRiggerProjectionController.Enable(rotation);
            }
        }

        /// <summary>
        /// Built: normal view only.
        /// </summary>
        protected override void OnDisplayBuild()
        {
            if (BuildingRiggerProjectionController == null)
            {
                return;
            }

            if (UpgradingRiggerProjectionController == null)
            {
                return;
            }

            ProjectionController.gameObject.SetActive(true);
            BuildingRiggerProjectionController.gameObject.SetActive(false);
            UpgradingRiggerProjectionController.gameObject.SetActive(false);
        }

        /// <summary>
        /// Construction: only the building rigger, with the normal view hidden.
        /// </summary>
        protected override void OnDisplayConstruction()
        {
            if (BuildingRiggerProjectionController == null)
            {
                return;
            }

            if (UpgradingRiggerProjectionController == null)
            {
                return;
            }

            ProjectionController.gameObject.SetActive(false);
            BuildingRiggerProjectionController.gameObject.SetActive(true);
            UpgradingRiggerProjectionController.gameObject.SetActive(false);
        }

        /// <summary>
        /// Upgrade: normal view plus the upgrading rigger.
        /// </summary>
        protected override void OnDisplayUpgrade()
        {
            if (BuildingRiggerProjectionController == null)
            {
                return;
            }

            if (UpgradingRiggerProjectionController == null)
            {
                return;
            }

            ProjectionController.gameObject.SetActive(true);
            BuildingRiggerProjectionController.gameObject.SetActive(false);
            UpgradingRiggerProjectionController.gameObject.SetActive(true);
        }

        /// <summary>
        /// Ruined looks the same as built here; TrapViewComponent replaces this layout.
        /// </summary>
        protected override void OnDisplayRuined()
        {
            if (BuildingRiggerProjectionController == null)
            {
                return;
            }

            if (UpgradingRiggerProjectionController == null)
            {
                return;
            }

            ProjectionController.gameObject.SetActive(true);
            BuildingRiggerProjectionController.gameObject.SetActive(false);
            UpgradingRiggerProjectionController.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns null without logging when settings or type are missing, and logs an error when
        /// the collection has no asset or prefab for the type.
        /// </summary>
        private ProjectionControllerComponent CreateRigger(
            TileComponent tileComponent, 
            BuildingViewSettings settings, 
            string riggerType)
        {
            if (settings != null && !string.IsNullOrEmpty(riggerType))
            {
                SyncAsset syncAsset = SyncAssetCollections.Riggers.GetItem((riggerType));
                if (syncAsset != null && syncAsset.CityPrefab != null)
                {
                    var riggerGameObject = (GameObject)Instantiate(syncAsset.CityPrefab);
                    riggerGameObject.transform.parent = tileComponent.transform;
                    riggerGameObject.transform.localPosition = Vector3.zero;
                    riggerGameObject.transform.localRotation = Quaternion.identity;
                    // Stays inactive until a display hook shows it.
                    riggerGameObject.SetActive(false);

                    // Searched on the rigger's root only; a prefab without one yields null and
                    // disables the display hooks.
                    return riggerGameObject.GetComponent<ProjectionControllerComponent>();
                }

                Debug.LogError(
                    string.Format(
                        "Rigger prefab {0} not found for {1}!",
                        riggerType, tileComponent.Type),
                    tileComponent);
            }

            return null;
        }
    }
}
