using UnityEngine;

/// <summary>
/// Script to be attached to the top GameObject of a Panel for it to act as a window with a background.
/// </summary>
public class PanelWithBackgroundController : MonoBehaviour {
    /// <summary>
    /// Whenever the window opens, it enables the window background.
    /// </summary>
    protected void OnEnable() {
        // The lambda lets a background click reach the private Hide method.
        SollaRix.Client.UI.GameUI.Instance.EnableWindowBackground(() => Hide());
    }

    /// <summary>
    /// When the window closes, it disables the window background.
    /// </summary>
    protected void OnDisable() {
        SollaRix.Client.UI.GameUI.Instance.DisableWindowBackground();
    }

    /// <summary>
    /// Some windows need to close when the user clicks on the window's background.
    /// </summary>
    private void Hide() {
        // Deactivating makes Unity call OnDisable, so the background is turned off by this path
        // too.
        this.gameObject.SetActive(false);
    }
}
