/*
 * Forwards a button click to the shared player identity scenario's Restart method.
 */
using SollaRix.Client.Network.Scenarios;
using UnityEngine;

namespace Assets.Scripts.UIControllers
{
    public sealed class UIRestartButtonController : MonoBehaviour
    {
        public void OnClick()
        {
            PlayerIdentityScenario.Instance.Restart();
        }
    }
}
