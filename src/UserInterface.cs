using System;
using UnityEngine;

/// <summary>
/// Switches the screens and keeps one panel open at a time on the current screen
/// </summary>
public class UserInterface : CustomUnitySingleton<UserInterface>
{
    //One object per ScreenName, in its order
    public GameObject[] screens;
    public GameObject storePanel;

    private GameObject openPanel;

    /// <summary>
    /// Activates the chosen screen alone, opens panel when there is one, then calls onDone
    /// </summary>
    public void changeScreen(ScreenName screen, GameObject panel, Action onDone)
    {
        foreach (GameObject screenObject in screens)
        {
            screenObject.SetActive(false);
        }
        screens[(int)screen].SetActive(true);
        if (panel != null)
        {
            goToPanel(panel);
        }
        onDone();
    }

    /// <summary>
    /// Closes the open panel and opens this one; null leaves none open
    /// </summary>
    public void goToPanel(GameObject panel)
    {
        if (openPanel != null)
        {
            openPanel.SetActive(false);
        }
        openPanel = panel;
        if (panel != null)
        {
            panel.SetActive(true);
        }
    }

    public void setBasePanel(GameObject panel)
    {
        setNewBasePanel(panel);
    }

    /// <summary>
    /// Sets the panel the screen stands on, then calls onDone
    /// </summary>
    public void setNewBasePanel(GameObject panel, Action onDone = null)
    {
        goToPanel(panel);
        if (onDone != null)
        {
            onDone();
        }
    }

    public bool isPanelActive(GameObject panel)
    {
        return openPanel == panel;
    }

    /// <summary>
    /// The screen's panels start afresh: none is open until one is opened
    /// </summary>
    public void setPanelEnabled()
    {
        openPanel = null;
    }
}
