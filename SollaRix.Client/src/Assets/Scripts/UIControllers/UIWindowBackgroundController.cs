using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// The dimmed full-screen backdrop behind a dialog. It blocks taps on what lies under the
    /// dialog, and a tap on it raises Click, which its users take as a close.
    /// </summary>
    public class UIWindowBackgroundController : MonoBehaviour
    {
        public event Action<UIWindowBackgroundController> Click;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void OnClick()
        {
            Click.SafeInvoke(this);
        }
    }
}
