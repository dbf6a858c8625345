/*
 * Plays a short effect on a tile when it has been moved or newly placed in the city editor. A
 * per-tile copy from GetInitializedCopy listens to ObjectsDragController drag stops for moves of
 * existing tiles. For a tile the EditController marks as new, it also listens once to the editor's
 * Deactivated event. Both paths end in PlayEffect, and Destroy removes whichever subscriptions are
 * active.
 */
using Assets.Scripts.Client.FX.Character;
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.Controllers;
using System;
using UnityEngine;

[System.Serializable]
public class FXBuildingMoved : IBuildingFX
{
    [SerializeField]
    private GameObject _buildingMovedEffect;

    private TileComponent _tileComponent;

    /// <summary>
    /// Tracks whether the Deactivated handler is attached, so Destroy removes it only in that case.
    /// </summary>
    private bool _isSubscribedToDeactivated;

    public bool IsEnabled
    {
        get { return _buildingMovedEffect != null; }
    }

    public IBuildingFX GetInitializedCopy(TileComponent tileComponent)
    {
        var copy = new FXBuildingMoved();
        copy.Initialize(this, tileComponent);

        return copy;
    }

    private void Initialize(FXBuildingMoved source, TileComponent tileComponent)
    {
        _buildingMovedEffect = source._buildingMovedEffect;
        _tileComponent = tileComponent;

        var controller = EditController.Instance;
        if (controller.IsNew(_tileComponent))
        {
            controller.Deactivated += OnDeactivated;
            _isSubscribedToDeactivated = true;
        }

        ObjectsDragController.Instance.DragStopped += OnDragStopped;
    }

    private void OnDeactivated(EditController editController, bool revertChanges)
    {
        // Only a confirmed (non-reverted) edit plays the effect. The handler then detaches itself,
        // so a new tile plays the effect at most once this way.
        if (!revertChanges)
        {
            PlayEffect();

            //Unsubscribe from deactivated event
            var controller = EditController.Instance;
            controller.Deactivated -= OnDeactivated;
            _isSubscribedToDeactivated = false;
        }
    }

    private void OnDragStopped(ObjectsDragController dragController, TileComponent tileComponent)
    {
        var editControllerInstance = EditController.Instance;

        // New tiles are excluded here because they are handled on editor deactivation; the tile
        // must also have been moved and have no placement problems.
        if (tileComponent == _tileComponent && !editControllerInstance.IsNew(tileComponent) && editControllerInstance.IsMoved(tileComponent) && editControllerInstance.NoProblems(tileComponent))
        {
            PlayEffect();
        }
    }

    private void PlayEffect()
    {
        var bounds = _tileComponent.GetBounds();
        var topUpperLeft = bounds[1].RealPosition();
        var bottomLowerRight = bounds[0].RealPosition();

        var buildingMovedEffect = MonoBehaviour.Instantiate(_buildingMovedEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
        if (buildingMovedEffect == null)
        {
            Debug.LogError("Unable to instantiate ConstructionFinishedEffect");
            return;
        }

        var particleSystem = buildingMovedEffect.GetComponentInChildren<ParticleSystem>();
        if (particleSystem == null)
        {
            Debug.LogWarning("ParticleSystem is missing");
            return;
        }

        var effectLifeTime = particleSystem.duration;

        // Parenting to the tile keeps the effect with it if the tile moves again before the
        // duration ends.
        buildingMovedEffect.transform.SetParent(_tileComponent.transform);
        MonoBehaviour.Destroy(buildingMovedEffect, effectLifeTime);
    }

    public void PlayEffectForTrapTileOnRotation()
    {
        // Plays the same effect without the move checks, for callers such as
        // BuildingFXController's trap rotation path.
        PlayEffect();
    }

    public void Destroy()
    {
        ObjectsDragController.Instance.DragStopped -= OnDragStopped;

        if (_isSubscribedToDeactivated)
        {
            EditController.Instance.Deactivated -= OnDeactivated;
        }
    }
}
