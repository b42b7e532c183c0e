/*
 * Toggles the settings panel. Closing also hides the language chooser and the reset panel, while
 * opening shows only the main panel.
 */
using UnityEngine;

public class SettingsOpen : MonoBehaviour
{
   [SerializeField] GameObject panel;
    [SerializeField] GameObject languageChoose;
    [SerializeField] GameObject resetPanel;
    public void Activate()
    {
        if (panel.activeSelf)
        {
            languageChoose.SetActive(false);
            panel.SetActive(false);
            resetPanel.SetActive(false);
        }
        else if(!panel.activeSelf)
        {
            panel.SetActive(true);
        }
    }
}
