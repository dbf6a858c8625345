/*
 * Keeps an Upgrade icon over each free magic forge while edit mode is off. An update of the forge
 * list, leaving edit mode and a change of selection all rerun OnMagicForgesListUpdated. That
 * method adds an icon through the base class's Pull when a forge is free and has none, and hands
 * icons back with Push otherwise. Entering edit mode or disabling the component returns all icons
 * with PushAll. Handlers are hooked in OnEnable and unhooked in OnDisable, so they react only
 * while this component is enabled.
 */
using UnityEngine;

using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.MagicForges;
using SollaRix.Services.Containers.TowerBuildings.Develop;

namespace Assets.Scripts.UIScreens.Builder.Buildings.StatusIcons.StatusControllers
{
    public sealed class UIMagicForgesStatusController : SollaRix.UIScreens.Builder.Buildings.StatusIcons.UIBuildingStatusIconsControllerBase
    {
        #region Constants and Fields

        /// <summary>
        /// Label written onto each newly pulled icon.
        /// </summary>
        public string UpgradeText = "Upgrade";

        #endregion

        #region Message Handlers

        private void OnEnable()
        {
            MagicForgesManager.Instance.MagicForgesListUpdated += OnMagicForgesListUpdated;
            EditController.Instance.Activated += EditOnActivated;
            EditController.Instance.Deactivated += EditOnDeactivated;
            ObjectsDragController.Instance.SelectedContainerChanged += OnSelectedContainerChanged;
        }

        /// <summary>
        /// Selection changes refresh the icons only outside edit mode.
        /// </summary>
        private void OnSelectedContainerChanged(ObjectsDragController objectsDragController, TileComponent tileComponent)
        {
            if (!EditController.Instance.Active) OnMagicForgesListUpdated();
        }

        private void OnDisable()
        {
            MagicForgesManager.Instance.MagicForgesListUpdated -= OnMagicForgesListUpdated;
            EditController.Instance.Activated -= EditOnActivated;
            EditController.Instance.Deactivated -= EditOnDeactivated;
            ObjectsDragController.Instance.SelectedContainerChanged -= OnSelectedContainerChanged;
            PushAll();
        }

        private void EditOnDeactivated(EditController editController, bool b)
        {
            OnMagicForgesListUpdated();
        }

        private void EditOnActivated(EditController editController, MapContainer mapContainer)
        {
            PushAll();
        }

        /// <summary>
        /// Does nothing in edit mode or before a map container exists, and skips forges without a
        /// tile on the map. Icons are keyed by the forge's ClientId. A forge that is selected, or
        /// that has a develop process from BuildingsManager, gets Push; this takes precedence over
        /// the free check.
        /// </summary>
        private void OnMagicForgesListUpdated()
        {
            if (EditController.Instance.Active) return;
            var mapContainer = PlayerMapLoader.Instance.MapContainer;
            if (mapContainer == null) return;
            var forges = MagicForgesManager.Instance.MagicForges;
            foreach (var forge in forges)
            {
                var iconExists = Icons.ContainsKey(forge.ClientId);
                var tileComponent = mapContainer.TileComponent(forge.ClientId);
                if (tileComponent == null) continue;
                TBDevContainer process = SollaRix.Client.GameMap.BuildingsManager.Instance.GetProcess(forge.ClientId);
                if (ObjectsDragController.Instance.SelectedComponent == tileComponent || process != null)
                {
                    Push(tileComponent);
                }
                else if (forge.IsFree && !iconExists) //надо добавить иконку
                {
                    var icon = Pull(tileComponent);
                    icon.Text = UpgradeText;
                    icon.HideResourceIcon();
                }
                else if (!forge.IsFree && iconExists) //убрать иконку
                {
                    Push(tileComponent);
                }
            }
        }

        #endregion
    }
}
