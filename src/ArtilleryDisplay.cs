using UnityEngine;

public class ArtilleryDisplay : MonoBehaviour
{
    [SerializeField] private GameObject artilleryPanel;

    //closes the artillery panel and the weapon stats shown on it
    public void ExitArtillery()
    {
        artilleryPanel.SetActive(false);
        StatsController.Instance.StopDisplaying();
    }
}
