/*
 * Keeps the set of building effects attached to one tile and rebuilds it whenever new settings
 * arrive. Each effect is a per-tile copy made from a template in BuildingFXSettings via
 * GetInitializedCopy. Every copy is torn down through its Destroy before the list is cleared, on a
 * settings change or when the object is destroyed. The construction-finished copy is made at once;
 * the moved and construction-process copies are made one frame later by a coroutine.
 */
using Assets.Scripts.Client.FX.Character;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Client.FX.CityBuilder
{
    public class BuildingFXController : MonoBehaviour
    {
        private TileComponent _tileComponent;

        private List<IBuildingFX> _buildingFxs;
            
        public void Awake()
        {
            _tileComponent = GetComponent<TileComponent>();
            if (_tileComponent == null)
            {
                Debug.LogError("Unable to locate TileComponent");
                return;
            }

            _buildingFxs = new List<IBuildingFX>();
        }

        /// <summary>
        /// Destroying the old copies first drops their event subscriptions before new ones are
        /// made; a null settings object just leaves the list empty.
        /// </summary>
        public void UpdateSettings(BuildingFXSettings fxsettings)
        {
            foreach (var fx in _buildingFxs)
            {
                fx.Destroy();
            }

            _buildingFxs.Clear();

            if (fxsettings != null)
            {
                if (fxsettings.FxConstructionFinished.IsEnabled)
                {
                    _buildingFxs.Add(fxsettings.FxConstructionFinished.GetInitializedCopy(_tileComponent));
                }

                StartCoroutine(DelayedUpdateSettings(fxsettings));
            }
        }

        private void RaiseTileTrapRotationEffect()
        {
            // Looks up the first moved-effect copy. There is none if that effect is disabled or
            // the delayed coroutine has not run yet.
            var fx = _buildingFxs.FirstOrDefault(t => t is FXBuildingMoved) as FXBuildingMoved;
            if (fx == null)
            {
                return;
            }

            fx.PlayEffectForTrapTileOnRotation();
        }

        private IEnumerator DelayedUpdateSettings(BuildingFXSettings fxsettings)
        {
            // Waits one frame, so for that frame the list holds at most the construction-finished
            // copy.
            yield return null;

            if (fxsettings.FxBuildingMoved.IsEnabled)
            {
                _buildingFxs.Add(fxsettings.FxBuildingMoved.GetInitializedCopy(_tileComponent));
            }

            if (fxsettings.FxConstructionProcess.IsEnabled)
            {
                _buildingFxs.Add(fxsettings.FxConstructionProcess.GetInitializedCopy(_tileComponent));
            }
        }

        private void OnDestroy()
        {
            if (_buildingFxs != null && _buildingFxs.Count > 0)
            {
                foreach (var fx in _buildingFxs)
                {
                    fx.Destroy();
                }

                _buildingFxs.Clear();
            }
        }
    }

    /// <summary>
    /// Holds the three effect templates; each one's IsEnabled is true only when its prefab field is
    /// assigned.
    /// </summary>
    public class BuildingFXSettings : MonoBehaviour
    {
        public FXConstructionFinished FxConstructionFinished;

        public FXBuildingMoved FxBuildingMoved;

        public FXConstructionProcess FxConstructionProcess;
    }
}
