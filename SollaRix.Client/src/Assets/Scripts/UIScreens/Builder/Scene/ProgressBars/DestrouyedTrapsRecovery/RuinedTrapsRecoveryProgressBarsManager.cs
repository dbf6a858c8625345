/*
 * Keeps one progress bar over each damaged structure on the loaded player map, showing how much of
 * its restore time remains. OnEnable subscribes OnUpdate to restore, map-load and building-data
 * events and runs it once, and OnDisable removes the same handlers. OnUpdate clones a hidden
 * template for damaged structures that lack a bar, refreshes values and anchors, and destroys bars
 * of structures no longer damaged. Update rewrites each bar's value and text every frame. OnUnload
 * destroys every bar when the map unloads. All of these share the _views dictionary, keyed by
 * structure ClientId.
 */
using System.Collections.Generic;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using EqualityComparers = SollaRix.Client.Extensions.EqualityComparers;
using SollaRix.Client.GameMap;
using SollaRix.Client.GameMap.MapLoaders.PlayerCastle;
using SollaRix.Client.Mechanics.Buildings.Riggers;
using SollaRix.Client.Mechanics.Buildings.RuinedBuildings;
using SollaRix.Client.Mechanics.Buildings.RuinedStructures;
using SollaRix.UIScreens.Builder.Scene.ProgressBars;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Scene.ProgressBars.DestrouyedTrapsRecovery
{
    public sealed class RuinedTrapsRecoveryProgressBarsManager : MonoBehaviour
    {
        [SerializeField]
        private UIProgressView _itemTemplate;

        /// <summary>
        /// Holds at most one bar per ClientId. Update and OnUpdate both use the key to ask the
        /// restore controller for progress.
        /// </summary>
        private readonly Dictionary<int, UIProgressView> _views = new Dictionary<int, UIProgressView>(EqualityComparers.Int32EqualityComparer.Instance);

        private void Awake()
        {
            if (_itemTemplate == null)
            {
                Debug.LogError("ItemTemplate reference missing!", this);
            }
        }

        private void Start()
        {
            if (_itemTemplate != null)
            {
                // The template stays hidden so that only clones are seen; OnUpdate turns it on
                // only briefly while cloning.
                _itemTemplate.gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            // Each subscription here has a matching removal in OnDisable, so no handler stays
            // attached to these singletons while the component is disabled.
            RuinedBuildingsRestoreController.Instance.Update += OnUpdate;
            CityBuilderController.Instance.PlayerMapLoadComplete += OnUpdate;
            CityBuilderController.Instance.PlayerMapUnload += OnUnload;

            BuildingsManager.Instance.DataUpdated += OnUpdate;

            // Running once directly lets the bars match the current state on enable, without
            // waiting for the next event.
            OnUpdate();
        }

        private void Update()
        {
            if (_views.Count <= 0) return;

            foreach (KeyValuePair<int, UIProgressView> pair in _views)
            {
                // When GetProgress returns null, the bar keeps the value and text it last had.
                StructureRestoreProgress progress = RuinedBuildingsRestoreController.Instance.GetProgress(pair.Key);

                UIProgressView view = pair.Value;
                if (progress != null && view != null)
                {
                    // Fraction remaining. For example, 90 s remaining out of 120 s required gives 0.75.
                    // This is the same remaining fraction that OnUpdate writes, so the bar stays
                    // consistent between the two.
                    view.ProgressValue = (float) (progress.Remains.TotalSeconds / progress.Required.TotalSeconds);
                    view.ProgressText = progress.Remains.ToUIStringTrunkZero();
                }
            }
        }

        private void OnDisable()
        {
            RuinedBuildingsRestoreController.Instance.Update -= OnUpdate;
            CityBuilderController.Instance.PlayerMapLoadComplete -= OnUpdate;
            CityBuilderController.Instance.PlayerMapUnload -= OnUnload;
            BuildingsManager.Instance.DataUpdated -= OnUpdate;
        }

        private void OnUpdate()
        {
            MapContainer container = PlayerMapLoader.Instance.MapContainer;
            // Without a map container there is no tile to anchor to, so nothing changes, and
            // existing bars are neither created nor removed.
            if (container == null) return;

            List<StructureDamageState> damaged = BuildingsManager.Instance.Damaged;
            foreach (StructureDamageState state in damaged)
            {
                if (state.IsDamaged)
                {
                    UIProgressView view;

                    TileComponent component = container.TileComponent(state.ClientId);

                    // A bar is created only when none exists and a template is set. With no
                    // template, view stays null and the progress block below is skipped.
                    if (!_views.TryGetValue(state.ClientId, out view) && _itemTemplate != null)
                    {
                        // Activating the template before Instantiate makes the clone start active;
                        // the template is hidden again once the clone is stored.
                        _itemTemplate.gameObject.SetActive(true);
                        view = Object.Instantiate(_itemTemplate) as UIProgressView;
                        // Parenting the clone under the template's parent keeps it in the same UI
                        // hierarchy. Rotation and scale are then reset to identity and one.
                        view.transform.parent = _itemTemplate.transform.parent;
                        view.transform.rotation = Quaternion.identity;
                        view.transform.localScale = Vector3.one;

                        view.AnchorTo(component);

                        _views[state.ClientId] = view;
                        _itemTemplate.gameObject.SetActive(false);
                    }

                    StructureRestoreProgress progress = RuinedBuildingsRestoreController.Instance.GetProgress(state.ClientId);
                    if (progress != null && view != null)
                    {
                        view.ProgressValue = (float)(progress.Remains.TotalSeconds / progress.Required.TotalSeconds);
                        view.ProgressText = progress.Remains.ToUIStringTrunkZero();

                        if (view.Anchor != component.transform)
                        {
                            view.AnchorTo(component);
                        }
                    }
                    // Damaged structures skip the removal branch below.
                    continue;
                }
                
                // A bar is destroyed only for a structure still listed in Damaged but no longer
                // damaged.
                if (_views.ContainsKey(state.ClientId))
                {
                    _views[state.ClientId].gameObject.Destroy();
                    _views.Remove(state.ClientId);
                }
            }
        }

        private void OnUnload()
        {
            // The dictionary is cleared after the loop rather than changed inside it, so it is
            // never modified while being enumerated.
            foreach (KeyValuePair<int, UIProgressView> pair in _views)
            {
                pair.Value.gameObject.Destroy();
            }
            _views.Clear();
        }
    }
}
