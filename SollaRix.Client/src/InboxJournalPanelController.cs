/*
 * Runs a tabbed journal panel in which each tab button switches a section's content and its active
 * or inactive tab visuals together. On wake it wires up the close button, the tabs and the inbox
 * event feed, and gives every section the current event items again on each update. Enabling the
 * panel reopens the last section and shows a window background that closes it when clicked.
 */
using SollaRix.Client.Network.Scenarios;
using SollaRix.Client.UI;
using System;
using UnityEngine;
using SollaRix.UIScreens.Inbox.Journal;

public class InboxJournalPanelController : MonoBehaviour
{   
    [Serializable]
    public class Section
    {
        public UIButtonController tab;

        public GameObject activeView;
        public GameObject inactiveView;

        public InboxJournalSectionControllerBase section;
    }

    public UIButtonController CloseButton;
    public Section[] sections;

    public int initialSection;

    /// <summary>
    /// -1 means no section has been shown yet, so the first Activate hides nothing and falls back
    /// to initialSection.
    /// </summary>
    int currentSection = -1;

	// Use this for initialization
	void Awake ()
	{
        if (CloseButton != null)
            CloseButton.Click += OnCloseButtonClick;
        else
            Debug.LogError("CloseButton reference missing", this);
       
        for (int i = 0; i < sections.Length; ++i)
        {
            sections[i].tab.Click += OnTabClick;
        }

        InboxEventsScenario.Instance.EventItemsUpdated += UpdateEvents;

        // Fills the sections once right away, because the update event only fires on later
        // changes.
        UpdateEvents();
	}

    void OnDestroy()
    {
        if (CloseButton != null)
            CloseButton.Click -= OnCloseButtonClick;

        InboxEventsScenario.Instance.EventItemsUpdated -= UpdateEvents;
    }

    void UpdateEvents()
    {
        var items = InboxEventsScenario.Instance.EventItems;
        // Every section gets the full item list, including hidden ones, so switching tabs needs no
        // reload.
        for (int i = 0; i < sections.Length; ++i)
        {
            // Cheap but effective
            sections[i].section.Initialize(items, this);
        }
    }


    void OnEnable()
    {
        Activate(currentSection);

        // The background click reuses the close handler, which ignores its argument, so null is
        // passed.
        GameUI.Instance.EnableWindowBackground(() => OnCloseButtonClick(null));
    }

    void OnDisable()
    {
        GameUI.Instance.DisableWindowBackground();
    }

    void OnTabClick(UIButtonController button)
    {
        // A click from a button that matches no section's tab gives -1 and is ignored.
        int index = Array.FindIndex(sections, x => x.tab == button);
        if (index != -1)
        {
            Activate(index);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    public void Activate(int sectionIndex)
    {
        int count = sections.Length;

        if (currentSection >= 0 && currentSection < count)
        {
            sections[currentSection].section.gameObject.SetActive(false);
            sections[currentSection].inactiveView.SetActive(true);
            sections[currentSection].activeView.SetActive(false);
        }

        // Any out-of-range index, such as -1 on first enable, falls back to initialSection.
        if (sectionIndex < 0 || sectionIndex >= count)
            sectionIndex = initialSection;

        var section = sections[sectionIndex].section;

        
        section.gameObject.SetActive(true);
        section.Activate();

        sections[sectionIndex].activeView.SetActive(true);
        sections[sectionIndex].inactiveView.SetActive(false);

        currentSection = sectionIndex;
    }


    void OnCloseButtonClick(UIButtonController obj)
    {
        Hide();
    }

}
