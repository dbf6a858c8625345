/*
 * Plays a one-shot effect when the building on a specific tile finishes construction. A per-tile
 * copy subscribes to BuildingProcessScenario's BuildingFinished event and filters notifications
 * down to its own tile. It spawns the prefab at the tile centre, under the tile's parent, for the
 * particle system's duration. Destroy unsubscribes.
 */
using Assets.Scripts.Client.FX.Character;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Network.Scenarios;
using System;
using UnityEngine;

[System.Serializable]
public class FXConstructionFinished : IBuildingFX
{
    [SerializeField]
    private GameObject _constructionFinishedEffect;

    private TileComponent _tileComponent;

    public bool IsEnabled
    {
        get { return _constructionFinishedEffect != null; }
    }

    public IBuildingFX GetInitializedCopy(TileComponent tileComponent)
    {
        var copy = new FXConstructionFinished();
        copy.Initialize(this, tileComponent);
        return copy;
    }

    private void Initialize(FXConstructionFinished source, TileComponent tileComponent)
    {
        _constructionFinishedEffect = source._constructionFinishedEffect;
        _tileComponent = tileComponent;

        BuildingProcessScenario.Instance.BuildingFinished += OnBuildingFinished;
    }

    private void OnBuildingFinished(TileComponent tileComponent)
    {
        // The event is shared by all tiles, so copies for other tiles ignore it.
        if (tileComponent == _tileComponent)
        {
            var bounds = tileComponent.GetBounds();
            var topUpperLeft = bounds[1].RealPosition();
            var bottomLowerRight = bounds[0].RealPosition();

            var constructionFinishedEffect = MonoBehaviour.Instantiate(_constructionFinishedEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
            if (constructionFinishedEffect == null)
            {
                Debug.LogError("Unable to instantiate ConstructionFinishedEffect");
                return;
            }

            var particleSystem = constructionFinishedEffect.GetComponentInChildren<ParticleSystem>();
            if (particleSystem == null)
            {
                Debug.LogWarning("ParticleSystem is missing");
                return;
            }

            var effectLifeTime = particleSystem.duration;

            // Parenting to the tile's parent rather than to the tile places the effect alongside
            // the tile in the hierarchy.
            constructionFinishedEffect.transform.SetParent(tileComponent.transform.parent);
            MonoBehaviour.Destroy(constructionFinishedEffect, effectLifeTime);
        }
    }

    public void Destroy()
    {
        // Skips when the scenario singleton is already gone or this copy was already destroyed.
        // Clearing the prefab below makes IsEnabled false, so repeat calls return here.
        if (BuildingProcessScenario.Instance == null || !IsEnabled)
        {
            return;
        }

        BuildingProcessScenario.Instance.BuildingFinished -= OnBuildingFinished;
        _constructionFinishedEffect = null;
    }
}
