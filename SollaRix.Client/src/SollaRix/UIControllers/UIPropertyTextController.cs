using SollaRix.Client.Extensions.AtlasTools;
using UnityEngine;

namespace SollaRix.UIControllers
{
    /// <summary>
    /// One "name: value" row with an icon, as in the ultimate properties of the champion window.
    /// </summary>
    public class UIPropertyTextController : MonoBehaviour
    {
        [SerializeField]
        private UILabel _titleLabel;

        [SerializeField]
        private UILabel _valueLabel;

        [SerializeField]
        private UISprite _iconSprite;

        public string Title
        {
            set
            {
                if (_titleLabel != null)
                {
                    _titleLabel.text = value;
                }
            }
        }

        public string Value
        {
            set
            {
                if (_valueLabel != null)
                {
                    _valueLabel.text = value;
                }
            }
        }

        /// <summary>
        /// iconInfo has the atlas form "AtlasName.SpriteName".
        /// </summary>
        public void ShowIcon(string iconInfo, bool pixelPerfect)
        {
            if (_iconSprite != null)
            {
                AtlasHolder.ShowIcon(_iconSprite, iconInfo, pixelPerfect);
            }
        }

        /// <summary>
        /// Shows or hides the whole row.
        /// </summary>
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }

        private void Awake()
        {
            if (_titleLabel == null)
            {
                Debug.LogError("TitleLabel reference missing!", this);
            }
            if (_valueLabel == null)
            {
                Debug.LogError("ValueLabel reference missing!", this);
            }
            if (_iconSprite == null)
            {
                Debug.LogError("IconSprite reference missing!", this);
            }
        }
    }
}
