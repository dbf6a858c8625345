/*
 * Test overlay that takes the push notification service instance in Awake and draws one on-screen
 * button, which asks that controller to process the push notification dialog.
 */
using SollaRix.Client.PushNotifications;
using UnityEngine;

namespace SollaRix.Tests
{
    public sealed class TestPushes : MonoBehaviour
    {
        [SerializeField] private Rect buttonGetTokenRect = new Rect(10, 120, 100, 40);
        private IPushNotificationsController controller;
        // Use this for initialization
        private void Awake () 
        {
            controller = PushNotificationsService.Instance;
        }
        
        private void OnGUI()
        {
            if (GUI.Button(buttonGetTokenRect, "PushDialog"))
                controller.ProcessPushNotificationDialog();
        }
    }
}
