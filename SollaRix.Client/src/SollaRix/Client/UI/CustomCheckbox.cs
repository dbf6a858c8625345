/*
 * Relays a click on this object to OnClickInvoke subscribers, passing the checkbox itself. With no
 * subscribers, the click does nothing.
 */
using System;
using UnityEngine;

namespace SollaRix.Client.UI
{
    public class CustomCheckbox : MonoBehaviour
    {
        public UILabel Label;

        public event Action<CustomCheckbox> OnClickInvoke;

        private void OnClick()
        {
            if (OnClickInvoke != null)
            {
                OnClickInvoke(this);
            }
        }
    }
}
