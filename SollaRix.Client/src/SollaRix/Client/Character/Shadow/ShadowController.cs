using UnityEngine;

namespace SollaRix.Client.Character.Shadow
{
    /// <summary>
    /// The champion's shadow: it keeps to the ground under the target, turned with it.
    /// </summary>
    public sealed class ShadowController : MonoBehaviour
    {
        /// <summary>
        /// The object whose renderer casts the shadow.
        /// </summary>
        public GameObject Target;
        public Transform TargetTransform;

        private void LateUpdate()
        {
            if (TargetTransform == null)
                return;

            Vector3 position = TargetTransform.position;
            transform.position = new Vector3(position.x, 0f, position.z);
            Vector3 forward = TargetTransform.forward;
            forward.y = 0f;
            if (forward.sqrMagnitude > 0f)
                transform.rotation = Quaternion.LookRotation(forward);
        }
    }
}
