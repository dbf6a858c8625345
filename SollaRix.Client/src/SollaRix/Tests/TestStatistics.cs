/*
 * Debug overlay where a tester edits purchase fields on screen and sends a fixed batch of
 * analytics calls through the Statistics singleton. A second button opens the in-game console if
 * one exists in the scene.
 */
using SollaRix.Client.Analytics;
using SollaRix.DebugTools;
using System.Collections.Generic;
using UnityEngine;

namespace SollaRix.Tests
{
    public sealed class TestStatistics : MonoBehaviour
    {
        [SerializeField] private string userId = "00000";
        [SerializeField] private string inAppId = "com.garrolia.traps.test";
        [SerializeField] private string price = "0.99";
        [SerializeField] private string currency = "USD";
        [SerializeField] private int amount = 100500;
        [SerializeField] private int mainHallLevel = 666;

        [SerializeField] private Rect consoleButtonRect = new Rect(10, 10, 200, 20);
        [SerializeField] private Rect buttonRect = new Rect(10, 120, 100, 40);
        [SerializeField] private Rect textRect = new Rect(10, 100, 40, 20);
        [SerializeField] private int textWidth = 100;
        
        private Rect txtRect;
        
        private void OnGUI()
        {
            // The field rectangle is reset on each OnGUI pass so the fields always start from the
            // same place. The x shifts below move only this copy, placing each field textWidth to
            // the right of the previous one.
            txtRect = textRect;

            if (GUI.Button(consoleButtonRect, "Show console"))
            {
                var go  = GameObject.FindObjectOfType<ConsoleController>();

                // With no console in the scene, this button does nothing.
                if (go != null)
                    go.show = true;
            }

            userId = GUI.TextField(txtRect, userId);
            txtRect.x += textWidth;
            inAppId = GUI.TextField(txtRect, inAppId);
            txtRect.x += textWidth;
            price = GUI.TextField(txtRect, price);
            txtRect.x += textWidth;
            currency = GUI.TextField(txtRect, currency);
            txtRect.x += textWidth;
            // If the text is not a valid integer, TryParse sets amount to 0, so typing a
            // non-numeric value resets it.
            int.TryParse(GUI.TextField(txtRect, amount.ToString()), out amount);

            if (GUI.Button(buttonRect, "Test"))
            {
                Statistics.Instance.SetUserId(userId);
                Statistics.Instance.StartSession();
                // mainHallLevel has no text field here; it can only be set from the inspector.
                Statistics.Instance.SendMainHallLevelEvent(mainHallLevel);
                Statistics.Instance.SendBusinessEvent(inAppId, price, currency, amount);
                Statistics.Instance.SendEvent("Test", new Dictionary<string, string>
                    {
                        {"TestParam1", "TestStringValue"},
                        {"TestParam2", "0.45"}
                    });
            }
        }
    }
}
