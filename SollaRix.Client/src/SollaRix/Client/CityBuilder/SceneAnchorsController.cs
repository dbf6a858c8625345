/*
 * Resolves the TileComponent on this object, either from the assigned field or from the same
 * object, and copies its Layout once during Awake. If no TileComponent is found, an error is
 * logged and Layout is left as assigned.
 */
using UnityEngine;


namespace SollaRix.Client.CityBuilder
{
    public sealed class SceneAnchorsController : MonoBehaviour
    {
        public TileComponent TileComponent;
        public TileGridLayout Layout;

        private void Awake()
        {
            if (TileComponent == null)
            {
                TileComponent = this.GetComponent<TileComponent>();
                if (TileComponent == null)
                {
                    Debug.LogError("TileComponent reference missing", this);
                }
            }

            // Layout is taken from TileComponent only at Awake. Later changes to
            // TileComponent.Layout are not picked up.
            if (TileComponent != null)
                Layout = TileComponent.Layout;
        }
    }

}
