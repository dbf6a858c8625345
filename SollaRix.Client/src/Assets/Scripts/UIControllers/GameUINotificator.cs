using SollaRix.Client.UI;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    /// <summary>
    /// This component goes on any widget of GameUI that wants to send notification to GameUI that it was interacted with.
    /// It notifies GameUI about hover, click, press events.
    /// </summary>
    public sealed class GameUINotificator : MonoBehaviour
    {
        public void OnClick()
        {
            if(enabled)
                GameUI.OnUIActivated();
        }

        public void OnHover(bool isHover)
        {
            // Leaving the widget is not reported.
            if(enabled && isHover)
                GameUI.OnUIActivated();
        }

        public void OnPress(bool isPressed)
        {
            if(enabled)
                GameUI.OnUIActivated();
        }
    }
}
