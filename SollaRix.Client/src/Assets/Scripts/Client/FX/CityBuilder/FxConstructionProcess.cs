/*
 * Shows a construction effect over a tile while its view is in the Construction or Upgrading
 * state, and removes it when the view reaches Built. A template instance holds only the prefab.
 * GetInitializedCopy makes a per-tile copy that subscribes to the tile view's StateChanged and
 * reacts to the current state right away. The live effect object is kept in one field and replaced
 * whenever the state handler spawns a new one. Destroy ends the copy by unsubscribing and clearing
 * the prefab.
 */
using SollaRix.Client;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.CityBuilder.TileView;
using UnityEngine;

namespace Assets.Scripts.Client.FX.CityBuilder
{
    using Assets.Scripts.Client.FX.Character;

    [System.Serializable]
    public class FXConstructionProcess : IBuildingFX
    {
        [SerializeField]
        private GameObject _constructionProcessEffect;

        private TileComponent _tileComponent;

        private bool _isSubscribedToDeactivated;

        private GameObject _effect;

        public bool IsEnabled
        {
            // Also serves as an "already destroyed" flag, since Destroy clears the prefab.
            get { return _constructionProcessEffect != null; }
        }

        public IBuildingFX GetInitializedCopy(TileComponent tileComponent)
        {
            var copy = new FXConstructionProcess();
            copy.Initialize(this, tileComponent);

            return copy;
        }

        private void Initialize(FXConstructionProcess fxConstructionProcess, TileComponent tileComponent)
        {
            // Only the prefab is taken from the template; the template itself never subscribes to
            // anything.
            _constructionProcessEffect = fxConstructionProcess._constructionProcessEffect;
            _tileComponent = tileComponent;

            tileComponent.View.StateChanged += ViewOnStateChanged;
            //subscription doesn't set initial values
            ViewOnStateChanged(tileComponent.View.State);
        }

        private void ViewOnStateChanged(TileViewComponentState tileViewComponentState)
        {
            switch (tileViewComponentState)
            {
                // On Built, the effect and the subscription go away together. If no effect exists,
                // the copy stays subscribed and keeps waiting for a later Construction or
                // Upgrading state.
                case TileViewComponentState.Built:
                    if (_effect != null)
                    {
                        //Building processes are using scenarios. So we can't get their state and determine if it is BuildingProcessState.Finished
                        //or any process is just not ended yet. So we will use TileComponent.View.State and unsubscribe then.
                        MonoBehaviour.Destroy(_effect);
                        Destroy();
                    }

                    break;
                case TileViewComponentState.Construction:
                case TileViewComponentState.Upgrading:
                    // The spawn point is the midpoint of the two bound corners: corners at (0,0,0)
                    // and (4,0,2) give (2,0,1).
                    var bounds = _tileComponent.GetBounds();

                    var topUpperLeft = bounds[1].RealPosition();
                    var bottomLowerRight = bounds[0].RealPosition();

                    //sometimes TileView.State becomes 'Construction'/'Upgrading' more than once
                    if (_effect != null)
                    {
                        MonoBehaviour.Destroy(_effect);
                    }

                    _effect = MonoBehaviour.Instantiate(_constructionProcessEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
                    if (_effect == null)
                    {
                        Debug.LogError("Unable to instantiate ConstructionProcessEffect", _tileComponent);
                        break;
                    }

                    var particleSystem = _effect.GetComponentInChildren<ParticleSystem>();
                    // Without a ParticleSystem, the instance is still kept in _effect but is left
                    // unparented at its world position.
                    if (particleSystem == null)
                    {
                        Debug.LogWarning("ParticleSystem is missing");
                        break;
                    }

                    // Parenting to the tile makes the effect follow the tile and be destroyed
                    // along with it.
                    _effect.transform.SetParent(_tileComponent.transform);
                    break;
            }
        }

        private void OnDeactivated(SollaRix.Client.CityBuilder.Controllers.EditController editController, bool b)
        {
            // Runs only when the edit session ends without reverting (`b` false). It spawns the
            // effect at the tile centre the same way as the state handler. Unless the
            // ParticleSystem check returns early, it then drops its Deactivated subscription.
            if (!b)
            {
                var bounds = _tileComponent.GetBounds();
                var topUpperLeft = bounds[1].RealPosition();
                var bottomLowerRight = bounds[0].RealPosition();

                _effect = MonoBehaviour.Instantiate(_constructionProcessEffect, (topUpperLeft + bottomLowerRight) / 2.0f, Quaternion.identity) as GameObject;
                if (_effect == null)
                {
                    Debug.LogError("Unable to instantiate ConstructionProcessEffect");
                }
                else
                {
                    var particleSystem = _effect.GetComponentInChildren<ParticleSystem>();
                    if (particleSystem == null)
                    {
                        Debug.LogWarning("ParticleSystem is missing");
                        return;
                    }

                    _effect.transform.SetParent(_tileComponent.transform);
                }

                //Unsubscribe from deactivated event
                var controller = SollaRix.Client.CityBuilder.Controllers.EditController.Instance;
                controller.Deactivated -= OnDeactivated;
                _isSubscribedToDeactivated = false;
            }
        }

        private void OnBuildingFinished(TileComponent tileComponent)
        {
            // Ignores notifications for other tiles; for this tile it removes the effect and
            // unsubscribes through Destroy.
            if (tileComponent == _tileComponent)
            {
                if(_effect == null)
                {
                    Debug.LogWarning("ConstructionProcessEffect is missing. It should still be here.");
                    return;
                }

                MonoBehaviour.Destroy(_effect);
                Destroy();
            }
        }

        public void Destroy()
        {
            // Guards against a second call: after the first, the prefab is null and IsEnabled is
            // false.
            if (!IsEnabled)
            {
                return;
            }

            _constructionProcessEffect = null;
            _tileComponent.View.StateChanged -= ViewOnStateChanged;
        }
    }
}
