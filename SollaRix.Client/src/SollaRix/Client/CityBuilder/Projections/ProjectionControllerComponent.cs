/*
 * Shows one of four rotation-specific projection objects under this object and keeps the others
 * invisible. Projections is indexed by rotation step, where step n stands for 90·n degrees. Awake
 * activates each projection but switches all of its renderers off, then caches the renderers per
 * step in _renderers. Enable later switches the cached renderers of one step on and those of the
 * previously enabled step off, and Disable hides all four. Each assigned projection must be a
 * descendant of this transform, and an error is logged for any that is not.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace SollaRix.Client.CityBuilder.Projections
{
    public sealed class ProjectionControllerComponent : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Expected to hold four entries, indexed by rotation step. Awake reads indices 0 to 3
        /// directly, while the Deg properties read through SafeGet.
        /// </summary>
        public GameObject[] Projections;

        /// <summary>
        /// The step that the last Enable call showed. Enable switches this step off first. Disable
        /// does not reset it.
        /// </summary>
        private byte _rotation;
        /// <summary>
        /// Renderers cached by Awake for each step 0 to 3. A missing projection maps to an empty
        /// array, so later lookups for these steps still succeed.
        /// </summary>
        private readonly IDictionary<byte, Renderer[]> _renderers = new Dictionary<byte, Renderer[]>();

        #endregion
        
        #region Properties

        /// <summary>
        /// The getters return null for a null or short array through SafeGet. The setters write the
        /// array directly.
        /// </summary>
        public GameObject Deg000 { get { return SafeGet(Projections, 0); } set { Projections[0] = value; } }
        public GameObject Deg180 { get { return SafeGet(Projections, 2); } set { Projections[2] = value; } }
        public GameObject Deg090 { get { return SafeGet(Projections, 1); } set { Projections[1] = value; } }
        public GameObject Deg270 { get { return SafeGet(Projections, 3); } set { Projections[3] = value; } }
        #endregion

        #region Unity events

        private void Awake()
        {
            var messages = new StringBuilder();

            // The loop covers exactly the four rotation steps, whatever the length of Projections.
            for (byte rotation = 0, length = 4; rotation < length; rotation++)
            {
                var reference = Projections[rotation];
                if (reference == null)
                {
                    _renderers[rotation] = new Renderer[0];
                    // The logged angle is 90 times the step, so a missing entry at index 2 reports
                    // "180 degrees reference missing!".
                    messages.AppendFormat("{0} degrees reference missing!", 90 * rotation).AppendLine();
                    continue;
                }

                // The object is kept active and only its renderers are hidden. Visibility then
                // depends only on renderer.enabled.
                reference.SetActive(true);

                _renderers[rotation] = GetRenderers(reference);
            }

            // Every missing reference goes into one error log rather than one log per entry.
            if (messages.Length > 0)
            {
                Debug.LogError(messages.ToString(), this);
            }
            
            // This check covers every array entry, including any beyond index 3.
            for (int i = 0, length = Projections.Length; i < length; i++)
            {
                var reference = Projections[i];

                if (reference == null) continue;

                if (!FindTransform(transform, reference.transform))
                {
                    Debug.LogError("Not child", reference);
                }
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Works for any step because SetRotationEnabled ignores steps that have no cached
        /// renderers. A value above 3 shows nothing, but it is still remembered.
        /// </summary>
        public void Enable(byte rotation)
        {
            SetRotationEnabled(_rotation, false);
            SetRotationEnabled(rotation, true);
            _rotation = rotation;
        }

        public void Disable()
        {
            for (byte rotation = 0, length = 4; rotation < length; rotation++)
            {
                SetEnabled(_renderers[rotation], false);
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Walks up from child, starting with its own parent. It returns true when some ancestor's
        /// parent is the given parent. It returns false after passing the root, where child becomes
        /// null.
        /// </summary>
        private static bool FindTransform(Transform parent, Transform child)
        {
            while (true)
            {
                if (child == null) return false;

                if (child.parent == parent) return true;

                child = child.parent;
            }
        }

        private static GameObject SafeGet(GameObject[] array, int index)
        {
            return array != null && array.Length > index ? array[index] : null;
        }

        /// <summary>
        /// Collects renderers of the object and its children and switches them off before they are
        /// cached.
        /// </summary>
        private static Renderer[] GetRenderers(GameObject gameObject)
        {
            var renderers = gameObject.GetComponentsInChildren<Renderer>();

            SetEnabled(renderers, false);

            return renderers;
        }

        private void SetRotationEnabled(byte rotation, bool enabled)
        {
            Renderer[] renderers;
            // Steps missing from the dictionary or mapped to null are skipped silently.
            if (_renderers.TryGetValue(rotation, out renderers) && renderers != null)
            {
                SetEnabled(renderers, enabled);
            }
        }

        private static void SetEnabled(IList<Renderer> renderers, bool enabled)
        {
            for (int i = 0, length = renderers.Count; i < length; i++)
            {
                var current = renderers[i];
                // Null entries are skipped.
                if (current != null) current.enabled = enabled;
            }
        }

        #endregion
    }
}
