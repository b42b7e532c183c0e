/*
 * Keeps one music player alive across scenes and switches between the upgrades track and the
 * current world's mine track. Each track's playback position is saved when it is left (the
 * upgrades track here in musicTime, the mine track on the world object), so each resumes where it
 * stopped. FixedUpdate eases a fade value toward targetVol. The output volume is the music setting
 * times that clamped fade times the active song's own volume; for example, 0.8 × 1 × 0.5 gives
 * 0.4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip upgradesMusic;
    [SerializeField] private SettingsHolder musicVol;
    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private NewWorld[] worlds;
    [SerializeField] private string upgradeScene;
    [SerializeField] private string mineScene;
    [SerializeField] private string mainMenu;
    [SerializeField] private float upgradeVol;
    private float songVol;
    [HideInInspector] public int targetVol;
    /// <summary>
    /// Fade rate per second. With a fixed step of 0.02 s, a value of 10 moves the fade by 0.2 per
    /// step, so a full fade takes five steps.
    /// </summary>
    [SerializeField] private float transSpeed = 10;
    private float currentVol;

    private float musicTime;

    //keep this object alive across scenes
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Subscribed here and removed in OnDestroy, so the scene event does not call into a
        // destroyed player.
        SceneManager.sceneLoaded += LoadedScene;

        musicTime = 0;
        currentVol = 1;
        targetVol = 1;
        audioSource.clip = upgradesMusic;
        songVol = upgradeVol;

        // Every world's saved mine-track position is cleared on startup, so mine music starts from
        // the beginning in each session.
        foreach (var world in worlds)
        {
            world.musicTime = 0;
        }
    }

    public void SetTime()
    {
    }
    private void FixedUpdate()
    {
        if (targetVol == 1 && currentVol < 1)
        {
            // currentVol may step past 1 or below 0; the Clamp in the volume formula keeps the
            // output within range.
            currentVol += Time.fixedDeltaTime * transSpeed;
        }
        if (targetVol == 0 && currentVol > 0)
        {
            currentVol -= Time.fixedDeltaTime * transSpeed;
        }

        audioSource.volume = musicVol.Value * Mathf.Clamp(currentVol, 0, 1) * songVol;

    }
    public void StartMusic()
    {
        audioSource.Play();
    }

    //changes the volume to go to different songs
    private void LoadedScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == mineScene)
        {
            // Saves the upgrades track's position before swapping clips, so LoadUpgrades can
            // resume it.
            musicTime = audioSource.time;
            audioSource.clip = currentWorld.ReturnWorld().mineMusic; 
            audioSource.time = currentWorld.ReturnWorld().musicTime;
            songVol = currentWorld.ReturnWorld().worldVol;
            targetVol = 1;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Not tied to the scene event; callers invoke it when returning to upgrades. It stores the
    /// mine track's position on the current world before switching back.
    /// </summary>
    public void LoadUpgrades()
    {
        currentWorld.ReturnWorld().musicTime = audioSource.time;
        audioSource.clip = upgradesMusic;
        audioSource.time = musicTime;
        songVol = upgradeVol;
        targetVol = 1;
        audioSource.Play();
    }

    public System.Collections.IEnumerator InTrans()
    {
        yield return null;
    }

    public System.Collections.IEnumerator OutTrans()
    {
        yield return null;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= LoadedScene;
    }
}
