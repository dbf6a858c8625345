using System;
using SollaRix.Client.CityBuilder;
using SollaRix.Client.Extensions;
using SollaRix.Client.Mechanics.Buildings.Resources.Production;
using SollaRix.UIScreens.Builder.Buildings.StatusIcons;
using UnityEngine;

namespace Assets.Scripts.UIScreens.Builder.Buildings.Mines
{
    /// <summary>
    /// The collect marker over a mine that holds resource sacks. It follows the mine's top anchor
    /// on screen, and a tap on it raises Click.
    /// </summary>
    public sealed class MinesSceneUIItemController : MonoBehaviour
    {
        [SerializeField]
        private UIWidget _widget;

        public event Action<MinesSceneUIItemController> Click;

        public ResourceProductionBuildingComponent Producer { get; private set; }

        public TileComponent TileComponent { get; private set; }

        /// <summary>
        /// True while the storage of the mine's resource has free capacity.
        /// </summary>
        public bool IsAvailable { get; set; }

        public void AnchorTo(ResourceProductionBuildingComponent producer)
        {
            Producer = producer;
            TileComponent = producer.TileComponent;

            var anchors = UIAnchorsController.GetOrAttach(TileComponent);
            Widget.SetAnchor(anchors.TopAnchor);
        }

        private UIWidget Widget
        {
            get { return _widget != null ? _widget : (_widget = GetComponent<UIWidget>()); }
        }

        private void OnClick()
        {
            Click.SafeInvoke(this);
        }
    }
}
