/*
 * Shows an inbox window: on each enable, every section controller gets the current event items and
 * this panel, and the first section is switched on. Clicking the close button or the window
 * background hides the panel.
 */
using Assets.Scripts.UIControllers;
using SollaRix.UIScreens.Inbox;
using UnityEngine;
using SollaRix.Client.Network.Scenarios;
using SollaRix.Services.Containers.Events;

public class InboxPanelController : MonoBehaviour
{
    public UIButtonController CloseButton;
    public UIWindowBackgroundController WindowBackground;
    public InboxSectionControllerBase[] SectionControllers;

    /// <summary>
    /// A missing reference only logs an error, which leaves that way of closing unwired.
    /// </summary>
    private void Awake()
    {
        if (CloseButton != null)
            CloseButton.Click += OnCloseButtonClick;
        else
        {
            Debug.LogError("CloseButton reference missing", this);
        }
        if (WindowBackground != null)
            WindowBackground.Click += WindowBackgroundOnClick;
        else
        {
            Debug.LogError("WindowBackground reference missing", this);
        }
    }

    void OnEnable()
    {
        Show();
    }

    /// <summary>
    /// Also runs from OnEnable, so calling Show on an inactive panel enables it and runs Show a
    /// second time.
    /// </summary>
    public void Show()
    {
        var events = InboxEventsScenario.Instance.EventItems;

        for (int i = 0, count = SectionControllers.Length; i < count; i++)
        {
            var section = SectionControllers[i];
            section.Initialize(events, this);
        }
        // Needs at least one section, because an empty array throws here. Other sections are left
        // as they are.
        Activate(SectionControllers[0]);
        
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Activate(InboxSectionControllerBase section)
    {
        section.gameObject.SetActive(true);

        section.Activate();
    }

    private void OnCloseButtonClick(UIButtonController obj)
    {
        gameObject.SetActive(false);
    }

    void WindowBackgroundOnClick(UIWindowBackgroundController uiWindowBackgroundController)
    {
        gameObject.SetActive(false);
    }
}
