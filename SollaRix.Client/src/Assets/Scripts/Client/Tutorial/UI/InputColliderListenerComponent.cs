using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace Assets.Scripts.Client.Tutorial.UI
{
    /// <summary>
    /// Sits on an object with a collider and reports the clicks NGUI sends to it.
    /// </summary>
    public sealed class InputColliderListenerComponent : MonoBehaviour
    {
        public event Action<InputColliderListenerComponent> ClickEvent;

        private void OnClick()
        {
            ClickEvent.SafeInvoke(this);
        }
    }
}
