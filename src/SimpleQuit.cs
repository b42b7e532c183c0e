using UnityEngine;

public class SimpleQuit : MonoBehaviour
{
    // calls so game closes on quitting

    public void QuitGame()
    {
        // Quitting goes through SaveManager instead of closing the application directly.
        SaveManager.instance.Quit();
    }
}
