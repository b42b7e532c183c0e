/*
 * Starts the Steam client once for the game and shuts it down when this object is destroyed.
 */
using UnityEngine;
using Steamworks;
public class SteamIntegration : MonoBehaviour
{
    // Steam app id placeholder
    private const uint AppId = 0;

    void Awake()
    {

        // Kept across scene loads, so Shutdown runs when this object is finally destroyed, not on
        // each scene change.
        DontDestroyOnLoad(gameObject);
        if (SteamClient.IsValid)
        {
            Debug.Log("Steam Client is already initialized.");
            return;
        }
        // A failed init is only logged, so the game keeps running without Steam.
        try
        {
            SteamClient.Init(AppId, true);
            Debug.Log(SteamClient.Name + " initialized successfully.");
        }
        catch (System.Exception e)
        {
            Debug.LogError("Steamworks initialization failed: " + e.Message);
        }
    }
    void OnDestroy()
    {
        SteamClient.Shutdown();
    }
}
