/*
 * Spins a slicer transform around its local forward axis at RotateSpeed degrees per second. It
 * also moves the slicer back and forth between two offsets, MinPoint and MaxPoint, taken relative
 * to this object's position.
 */
using UnityEngine;

namespace SollaRix.Client.Mechanics
{
    [AddComponentMenu("SollaRix/Traps/Slicer")]
    public sealed class TrapSlicerMover : MonoBehaviour
    {
        public Transform Slicer;

        public Vector3 MaxPoint;

        public Vector3 MinPoint;

        public float RotateSpeed;

        public float MoveSpeed;

        public bool DrawGizmos;

        private Vector3 _targetPoint;

        private Transform _frame;

        private bool _up;

        private void Start()
        {
            _frame = transform;
            // Heads to MinPoint first; _up starts false, so the next target is MaxPoint.
            _targetPoint = _frame.position + MinPoint;
        }

        private void Update()
        {
            Slicer.Rotate(Vector3.forward, RotateSpeed * Time.deltaTime);

            // Within 0.3 units the target flips, and the offset is re-added to the current frame
            // position so that moving the object moves the path.
            if (Vector3.Distance(Slicer.position, _targetPoint) < 0.3f)
            {
                _targetPoint = _up ? MinPoint : MaxPoint;
                _targetPoint += _frame.position;
                _up = !_up;
            }

            var direction = _targetPoint - Slicer.position;
            // The slicer moves at a constant MoveSpeed units per second toward the target.
            var deltaMove = direction.normalized * MoveSpeed * Time.deltaTime;
            Slicer.position += deltaMove;
        }

        private void OnDrawGizmos()
        {
            if (DrawGizmos)
            {
                Gizmos.color = Color.yellow;
                // Draws the travel line between the two offset points in yellow.
                Gizmos.DrawLine(_frame.position + MinPoint, _frame.position + MaxPoint);
            }
        }
    }
}
