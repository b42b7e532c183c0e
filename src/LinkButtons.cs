using UnityEngine;

public class LinkButtons : MonoBehaviour
{

    // called by the press kit and discord link buttons

    // opens discord server
    [SerializeField] private string discord;
    public void OpenDisc()
    {
        // URLs are set in the inspector and opened by the platform's default handler.
        Application.OpenURL(discord);
    }

    // opens press kit
    [SerializeField] private string pressKit;
    public void OpenPressKit()
    {
        Application.OpenURL(pressKit);
    }
}
