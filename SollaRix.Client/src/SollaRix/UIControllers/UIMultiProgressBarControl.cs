/*
 * Shows a title, text, optional icon and a stack of progress bars treated as numbered layers. Each
 * layer's value is cached in _values, which Awake sizes to match _progressBars, so layer indexes
 * run from zero to the bar count minus one and the value methods need Awake to have run first.
 * ShowLayers and ShowLayer switch bars' game objects on and off, and the context-menu entries call
 * ShowLayers for quick toggling in the editor.
 */
using SollaRix.Client.Extensions.AtlasTools;
using UnityEngine;

namespace SollaRix.UIControllers
{
    public class UIMultiProgressBarControl : MonoBehaviour
    {
        [SerializeField]
        private UILabel _titleLabel;

        [SerializeField]
        private UILabel _textLabel;

        [SerializeField]
        private UISprite _iconSprite;

        [SerializeField]
        private UIProgressBar[] _progressBars;

        private string _title;
        private string _text;

        /// <summary>
        /// Holds the last value set per layer, even for a layer whose bar is unassigned.
        /// </summary>
        private float[] _values;

        /// <summary>
        /// Title and Text keep their own copy, so the getter returns the last value set even if the
        /// label reference is missing.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                if (_titleLabel != null)
                {
                    _titleLabel.text = value;                    
                }
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (_textLabel != null)
                {
                    _textLabel.text = value;                    
                }
            }
        }

        public void ShowIcon(string iconInfo, bool pixelPerfect)
        {
            if (_iconSprite != null)
            {
                AtlasHolder.ShowIcon(_iconSprite, iconInfo, pixelPerfect);
            }
        }

        public void HideIcon()
        {
            if (_iconSprite != null)
            {
                _iconSprite.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns float.NaN instead of throwing for an out-of-range layer; NaN compares unequal to
        /// everything, so test it with float.IsNaN.
        /// </summary>
        public float GetLayerValue(int layer)
        {
            return layer < 0 || layer >= _values.Length ? float.NaN : _values[layer];
        }

        /// <summary>
        /// Out-of-range layers are ignored without a message.
        /// </summary>
        public void SetLayerValue(int layer, float value)
        {
            if (layer < 0 || layer >= _values.Length)
            {
                return;
            }

            _values[layer] = value;

            UIProgressBar uiProgressBar = _progressBars[layer];
            if (uiProgressBar != null)
            {
                uiProgressBar.value = value;
            }
        }

        /// <summary>
        /// Activates the first layers bars and deactivates the rest: with four bars, ShowLayers(2)
        /// leaves indexes 0 and 1 visible, and zero or a negative count hides every bar.
        /// </summary>
        public void ShowLayers(int layers)
        {
            for (int index = 0; index < _progressBars.Length; index++)
            {
                UIProgressBar uiProgressBar = _progressBars[index];
                if (uiProgressBar != null)
                {
                    uiProgressBar.gameObject.SetActive(index < layers);
                }
            }
        }

        /// <summary>
        /// Leaves only the bar at layer active; an index outside the array hides them all.
        /// </summary>
        public void ShowLayer(int layer)
        {
            for (int index = 0; index < _progressBars.Length; index++)
            {
                UIProgressBar uiProgressBar = _progressBars[index];
                if (uiProgressBar != null)
                {
                    uiProgressBar.gameObject.SetActive(index == layer);
                }
            }
        }

        private void Awake()
        {
            if (_titleLabel == null)
            {
                Debug.LogError("TitleLabel reference missing!", this);
            }
            if (_textLabel == null)
            {
                Debug.LogError("TextLabel reference missing!", this);
            }
            if (_iconSprite == null)
            {
                Debug.LogError("IconSprite reference missing!", this);
            }
            // Sized after the reference checks, which only log and never stop the method.
            _values = new float[_progressBars.Length];
            for (int index = 0; index < _progressBars.Length; index++)
            {
                UIProgressBar uiProgressBar = _progressBars[index];
                if (uiProgressBar == null)
                {
                    Debug.LogError("ProgressBar reference missing in ProgressBar at index " + index );
                }
            }
        }

        [ContextMenu("Hide layers")]
        private void HideLayers()
        {
            ShowLayers(0);
        }
        [ContextMenu("Show first layer")]
        private void ShowFirstLayer()
        {
            ShowLayers(1);
        }
        [ContextMenu("Show all layers")]
        private void ShowAllLayers()
        {
            ShowLayers(_progressBars.Length);
        }
    }
}
