using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// A text field of a screen; the text goes to the linked label, or to the label on this object
    /// when none is linked.
    /// </summary>
    public class UILabelController : MonoBehaviour
    {
        [SerializeField]
        private UILabel _label;

        public string Text
        {
            get { return Label != null ? Label.text : string.Empty; }
            set
            {
                if (Label != null)
                {
                    Label.text = value;
                }
                else
                {
                    Debug.LogError("Label reference missing", this);
                }
            }
        }

        private UILabel Label
        {
            get { return _label != null ? _label : (_label = GetComponent<UILabel>()); }
        }
    }
}
