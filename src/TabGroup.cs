/*
 * Manages one row of tabs: it switches button sprites between idle, hover and active, and shows
 * only the page that matches the selected tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabGroup : MonoBehaviour
{
    [SerializeField]
    private List<TabButton> tabButtons;
    [SerializeField]
    private Sprite tabIdle;
    [SerializeField]
    private Sprite tabHover;
    [SerializeField]
    private Sprite tabActive;
    private TabButton selectedTab;
    [SerializeField]
    private List<GameObject> pageSettings;

    public void Subscribe(TabButton button)
    {
        if (tabButtons == null)
        {
            tabButtons = new List<TabButton>();
        }

        tabButtons.Add(button);

        // Registering the object named "TabGame" makes it the selected tab and shows page 0, but
        // its sprite is left unchanged.
        if(button.gameObject.name == "TabGame")
        {
            selectedTab = button;
            PageIndexButton(0);
        }
    }

    public void OnTabEnter(TabButton button)
    {
        ResetTabs();
        // Hovering over the selected tab keeps its active sprite.
        if (selectedTab == null || button != selectedTab)
        {
            button.SetBack(tabHover);
        }
    }

    public void OnTabExit(TabButton button)
    {
        ResetTabs();
    }

    public void OnTabSelected(TabButton button)
    {
        selectedTab = button;
        ResetTabs();
        button.SetBack(tabActive);
        // The page is chosen by the button's position in the hierarchy, so the third child shows
        // pageSettings[2]; an index past the list hides every page.
        int index = button.transform.GetSiblingIndex();
        PageIndexButton(index);
    }

    private void PageIndexButton(int index)
    {
        for (int i = 0; i < pageSettings.Count; i++)
        {
            pageSettings[i].SetActive((i == index));
        }
    }

    public void ResetTabs()
    {
        foreach(TabButton button in tabButtons)
        {
            // Skips the selected tab so it keeps its tabActive sprite.
            if(selectedTab != null && button == selectedTab) {  continue; }
            button.SetBack(tabIdle);
        }
    }

    
}
