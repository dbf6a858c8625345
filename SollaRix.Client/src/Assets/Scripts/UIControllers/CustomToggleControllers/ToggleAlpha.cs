/*
 * Hides this object's UISprite while its UIToggle is on and shows it while the toggle is off. Both
 * components are fetched from the same object on the first enable. The change handler is added on
 * enable and removed on disable, so it only runs while this component is enabled.
 */
using UnityEngine;

namespace Assets.Scripts.UIControllers.CustomToggleControllers
{
    public class ToggleAlpha : MonoBehaviour
    {
        private UIToggle _toggle;
        private UISprite _sprite;

        public void OnEnable()
        {
            if (_toggle == null)
            {
                _toggle = GetComponent<UIToggle>();
            }
            if (_sprite == null)
            {
                _sprite = GetComponent<UISprite>();
            }
            if (_toggle != null)
            {
                EventDelegate.Add(_toggle.onChange, OnToggle);
            }
        }

        private void OnDisable()
        {
            if (_toggle != null)
            {
                EventDelegate.Remove(_toggle.onChange, OnToggle);
            }
        }

        private void OnToggle()
        {
            if (_sprite != null)
            {
                _sprite.alpha = _toggle.value ? 0 : 1;
            }
        }
    }
}
