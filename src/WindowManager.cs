/*
 * Keeps the screen mode in step with a saved windowed flag and its toggle. Windowed means
 * MaximizedWindow; otherwise the screen uses FullScreenWindow at the main display's resolution.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script which determines how a player interacts with the window mode
/// </summary>
public class WindowManager : MonoBehaviour
{
    [Tooltip("SO which determines if the player has windowed set to true or false")]
    [SerializeField] private BoolHolder windowed;
    [Tooltip("Window toggle button")]
    [SerializeField] private Toggle windowedToggle;


    private void OnEnable()
    {
        bool newWindowed = windowed.Value;

        Screen.fullScreenMode = newWindowed ? FullScreenMode.MaximizedWindow : FullScreenMode.FullScreenWindow;
        windowedToggle.isOn = newWindowed;
        // Windowed mode keeps the current size; only fullscreen is resized to the display's width
        // and height.
        if (windowedToggle.isOn)
        {
            return;
        }

        DisplayInfo displayInfo = Screen.mainWindowDisplayInfo;

        Screen.SetResolution(displayInfo.width, displayInfo.height, FullScreenMode.FullScreenWindow);
    }

    /// <summary>Changes the screen mode</summary>
    public void ChangeMode()
    {
        Screen.fullScreenMode = windowedToggle.isOn ? FullScreenMode.MaximizedWindow : FullScreenMode.FullScreenWindow;
        windowed.Value = windowedToggle.isOn;
        // SetOutterPos runs after the mode change and, in fullscreen, again after the resolution
        // change.
        TransitionManagement.instance.SetOutterPos();
        if (windowedToggle.isOn)
        {
            return;
        }

        DisplayInfo displayInfo = Screen.mainWindowDisplayInfo;

        Screen.SetResolution(displayInfo.width, displayInfo.height, FullScreenMode.FullScreenWindow);
        TransitionManagement.instance.SetOutterPos();

    }
}
