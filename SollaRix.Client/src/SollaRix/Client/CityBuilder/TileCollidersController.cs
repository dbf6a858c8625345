/*
 * Builds and positions box colliders for a tile's grid footprint on a dedicated child object.
 * CreateController makes the child with an identity local transform and adds the controller. It
 * then calls AttachColliders, which adds one BoxCollider per marker position in layout space and
 * caches the transform. Finally it calls Rotate, which turns and offsets the whole child to match
 * the tile's rotation. Rotate uses the transform cached by AttachColliders, so it must run after
 * AttachColliders.
 */
using SollaRix.Services;

using UnityEngine;


namespace SollaRix.Client.CityBuilder
{
    public sealed class TileCollidersController : MonoBehaviour
    {
        public const float ColliderHeight = 2f;
        public BoxCollider[] Colliders;
        public TileComponent TileComponent;
        private Transform _transform;

        public void AttachColliders(TileGridLayout layout)
        {
            // The array is sized by marker count and filled by position index, so the two counts
            // must match.
            Colliders = new BoxCollider[layout.Markers.Count];

            var baseSize = GameConst.SizeTileVector;
            // Tile footprint with its height replaced by ColliderHeight, so each collider is 2
            // units tall before scaling.
            baseSize.y = ColliderHeight;
            
            var scale = transform.localScale;
            // Under CreateController the local scale is one, so size equals baseSize.
            var size = Vector3.Scale(baseSize, scale);

            var positions = layout.GetMarkerPositions();
            for (int i = 0; i < positions.Length; i++)
            {
                var position = positions[i];

                var collider = gameObject.AddComponent<BoxCollider>();
                // The centres come from the unrotated layout positions. Rotation is applied to the
                // whole child object in Rotate rather than to each collider.
                collider.center = GameMath.RealPosition(position);
                collider.size = size;

                Colliders[i] = collider;
            }

            _transform = transform;
        }

        public void Rotate(TileGridLayout layout, byte rotation)
        {
            // Rotating turns the footprint around the child's origin. The layout offset for that
            // rotation then shifts the child in grid units, converted to world units by
            // GameMath.RealPosition.
            var position = layout.GetOffset(rotation);
            _transform.localRotation = GameMath.RealRotation(rotation);
            _transform.localPosition = GameMath.RealPosition(position);
        }

        public static TileCollidersController CreateController(TileComponent component)
        {
            var gameObject = new GameObject("Colliders");
            gameObject.transform.parent = component.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;

            var controller = gameObject.AddComponent<TileCollidersController>();
            controller.TileComponent = component;
            controller.AttachColliders(component.Layout);
            controller.Rotate(component.Layout, component.Rotation);

            return controller;
        }
    }
}
