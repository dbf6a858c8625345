/*
 * A progress widget that follows a scene object. ProgressText and ProgressValue store their value
 * and pass it on to an optional label and progress bar. AnchorTo attaches the panel widget to a
 * transform, or to the top anchor of a tile's anchors controller, and records that transform in
 * Anchor. Awake fills any empty serialized reference from a component on the same GameObject, and
 * logs when none is found.
 */
using SollaRix.Client.CityBuilder;
using SollaRix.UIScreens.Builder.Buildings.StatusIcons;
using UnityEngine;

namespace SollaRix.UIScreens.Builder.Scene.ProgressBars
{
    public sealed class UIProgressView : MonoBehaviour
    {
        [SerializeField]
        private UIWidget _panel;
        [SerializeField]
        private UIProgressBar _progressBar;
        [SerializeField]
        private UILabel _progressLabel;

        private string _progressText;
        private float _progressValue;

        public string ProgressText
        {
            get
            {
                return _progressText;
            }
            set
            {
                _progressText = value;
                // A missing label is tolerated; the text is still stored and returned by the
                // getter.
                if (_progressLabel != null)
                {
                    _progressLabel.text = value;
                }
            }
        }

        public float ProgressValue
        {
            get { return _progressValue; }
            set
            {
                _progressValue = value;
                if (_progressBar != null)
                {
                    // The value is passed on unchanged, so any range limit is left to the progress
                    // bar.
                    _progressBar.value = value;
                }
            }
        }

        /// <summary>
        /// Holds the transform last given to AnchorTo(Transform). For the tile overload this is the
        /// controller's TopAnchor, not the tile's own transform.
        /// </summary>
        public Transform Anchor { get; private set; }

        public void AnchorTo(Transform anchorTransform)
        {
            // There is no null check here, so if Awake left _panel null this call throws.
            _panel.SetAnchor(anchorTransform);
            // Resetting and updating applies the new anchor right away.
            _panel.ResetAndUpdateAnchors();
            Anchor = anchorTransform;
        }

        public void AnchorTo(TileComponent tileComponent)
        {
            // The tile's UIAnchorsController supplies the TopAnchor that the panel is attached to.
            UIAnchorsController anchors = UIAnchorsController.GetOrAttach(tileComponent);
            AnchorTo(anchors.TopAnchor);
        }

        private void Awake()
        {
            // Each reference falls back to a component on this GameObject only when it was left
            // unassigned in the inspector.
            if (_panel == null)
            {
                _panel = GetComponent<UIWidget>();
                if (_panel == null)
                {
                    Debug.LogError("Panel reference missing!", this);
                }
            }
            if (_progressBar == null)
            {
                _progressBar = GetComponent<UIProgressBar>();
                if (_progressBar == null)
                {
                    Debug.LogError("Progress bar reference missing!", this);
                }
            }
            if (_progressLabel == null)
            {
                _progressLabel = GetComponent<UILabel>();
                if (_progressLabel == null)
                {
                    Debug.LogError("Progress label reference missing!", this);
                }
            }
        }
    }
}
