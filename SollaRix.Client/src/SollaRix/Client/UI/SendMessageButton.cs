using System;
using SollaRix.Client.Extensions;
using UnityEngine;

namespace SollaRix.Client.UI
{
    /// <summary>
    /// The send button of the chat panel: a click raises onButtonClick, which the castle screen
    /// handles like a submit of the message input.
    /// </summary>
    public sealed class SendMessageButton : MonoBehaviour
    {
        public event Action onButtonClick;

        private void OnClick()
        {
            onButtonClick.SafeInvoke();
        }
    }
}
