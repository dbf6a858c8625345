/*
 * Common base for tile views, driven through ITileViewComponent, which forwards initialization and
 * rotation straight to the subclass hooks. Each of the four display calls acts only when the
 * requested state differs from the current one. It then runs the hook, records the state and
 * raises StateChanged, in that order, so listeners see the view already switched.
 */
using System;
using SollaRix.Client.Extensions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SollaRix.Client.CityBuilder.TileView.Controllers
{
    public abstract class ViewComponentBase : MonoBehaviour, ITileViewComponent
    {
        public event Action<TileViewComponentState> StateChanged;

        protected abstract void OnDisplayBuild();
        protected abstract void OnDisplayConstruction();
        protected abstract void OnDisplayUpgrade();
        protected abstract void OnDisplayRuined();

        protected abstract void OnInitialize(TileComponent tileComponent, Object normalViewPrefab);
        protected abstract void OnDisplayRotation(byte rotation);

        void ITileViewComponent.Initialize(TileComponent tileComponent, Object normalViewPrefab)
        {
            OnInitialize(tileComponent, normalViewPrefab);
        }

        /// <summary>
        /// Set by subclasses during initialization to the instantiated content; stays null if no
        /// prefab was given.
        /// </summary>
        public GameObject ContentGameObject { get; protected set; }

        void ITileViewComponent.DisplayRotation(byte rotation)
        {
            OnDisplayRotation(rotation);
        }

        /// <summary>
        /// Private setter: only the four display calls below change it.
        /// </summary>
        public TileViewComponentState State { get; private set; }

        void ITileViewComponent.DisplayBuild()
        {
            // A repeated request for the current state skips both the hook and the event.
            if (State != TileViewComponentState.Built)
            {
                OnDisplayBuild();
                State = TileViewComponentState.Built;
                StateChanged.SafeInvoke(TileViewComponentState.Built);
            }
        }

        void ITileViewComponent.DisplayConstruction()
        {
            if (State != TileViewComponentState.Construction)
            {
                OnDisplayConstruction();
                State = TileViewComponentState.Construction;
                StateChanged.SafeInvoke(TileViewComponentState.Construction);
            }
        }

        void ITileViewComponent.DisplayUpgrade()
        {
            if (State != TileViewComponentState.Upgrading)
            {
                OnDisplayUpgrade();
                State = TileViewComponentState.Upgrading;
                StateChanged.SafeInvoke(TileViewComponentState.Upgrading);
            }
        }

        void ITileViewComponent.DisplayRuined()
        {
            if (State != TileViewComponentState.Ruined)
            {
                OnDisplayRuined();
                State = TileViewComponentState.Ruined;
                StateChanged.SafeInvoke(TileViewComponentState.Ruined);
            }
        }
    }
}
