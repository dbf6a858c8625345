/*
 * Plays visual effects for a resource production building: a short-lived effect on each harvest,
 * and a persistent one for as long as the building reports being boosted. Start finds the
 * production component and subscribes to Harvested. Update polls IsBoosted every frame to create
 * or remove the boost instance, and OnDestroy undoes both. Both effects spawn at the centre of the
 * tile bounds and are parented to this object's parent.
 */
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using UnityEngine;

public class BuildingFXComponent : MonoBehaviour
{
    [SerializeField]
    private GameObject _harvestEffect;

    [SerializeField]
    private GameObject _boostEffect;

    private ResourceProductionBuildingComponent _resourceProductionBuildingComponent;

    /// <summary>
    /// The live boost effect. Non-null means one is already showing, which keeps Update from
    /// spawning it again each frame.
    /// </summary>
    private GameObject _boostInstance;

    private void Start()
    {
        _resourceProductionBuildingComponent = GetComponent<ResourceProductionBuildingComponent>();
        if (_resourceProductionBuildingComponent == null)
        {
            Debug.LogError("ResourceProductionBuildingComponent missing", this);
            return;
        }

        if (_harvestEffect == null)
        {
            Debug.LogWarning("HarvestEffect is missing", this);
        }

        if(_boostEffect == null)
        {
            Debug.LogWarning("BoostEffect is missing", this);
        }

        _resourceProductionBuildingComponent.Harvested += OnHarvested;
    }

    private void OnHarvested(ResourceProductionBuildingComponent resourceProductionBuildingComponent)
    {
        var bounds = resourceProductionBuildingComponent.TileComponent.GetBounds();
        // The centre is the midpoint of the two bound corners; for example, (0,0,0) and (2,0,2)
        // give (1,0,1).
        var topUpperLeft = bounds[1].RealPosition();
        var bottomLowerRight = bounds[0].RealPosition();

        if (_harvestEffect != null)
        {
            var effectObject = Instantiate(_harvestEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
            if (effectObject == null)
            {
                Debug.LogError("Harvest FX is not instantiated!", this);
                return;
            }

            var particleSystem = effectObject.GetComponentInChildren<ParticleSystem>();
            if (particleSystem == null)
            {
                Debug.LogWarning("ParticleSystem is missing", this);
                return;
            }

            // The particle system's duration sets how long the instance lives before Destroy
            // removes it.
            var effectLifeTime = particleSystem.duration;

            effectObject.transform.SetParent(transform.parent);
            Destroy(effectObject, effectLifeTime);
        }
    }

    private void Update()
    {
        if (_resourceProductionBuildingComponent.IsBoosted)
        {
            if(_boostInstance == null && _boostEffect != null)
            {
                var bounds = _resourceProductionBuildingComponent.TileComponent.GetBounds();
                var topUpperLeft = bounds[1].RealPosition();
                var bottomLowerRight = bounds[0].RealPosition();

                _boostInstance = Instantiate(_boostEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
                if (_boostInstance == null)
                {
                    Debug.LogError("Unable to instantiate BoostEffect");
                    return;
                }

                _boostInstance.transform.SetParent(transform.parent);
            }
        }
        else
        {
            // Once Unity has destroyed the instance, it compares equal to null, so the next
            // boosted frame creates a fresh one.
            if (_boostInstance != null)
            {
                Destroy(_boostInstance);
            }
        }
    }

    private void OnDestroy()
    {
        if (_resourceProductionBuildingComponent != null)
        {
            _resourceProductionBuildingComponent.Harvested -= OnHarvested;
        }

        // The boost instance is parented to this object's parent, not to this object, so it has to
        // be destroyed explicitly here.
        if (_boostInstance != null)
        {
            Destroy(_boostInstance);
        }
    }
}
