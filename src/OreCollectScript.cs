/*
 * Runs as a single persistent instance across scene loads and periodically credits ore to each
 * unlocked FloatHolder once the upgrade scene has loaded. timers holds one countdown per ores
 * entry. Update decrements each countdown and, when it expires, calls ValueChanged with the
 * multiplied amount, resets the countdown from the ore-time values and invokes OnCollected with
 * the ore's index.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class OreCollectScript : MonoBehaviour
{
    [SerializeField]
    public FloatHolder[] ores; 
    [SerializeField]
    public float defaultOreTime;
    [SerializeField]
    private float timeOffset;
    [SerializeField]
    private string upgradeScene;
    public Action<int> OnCollected;
    public static OreCollectScript Instance;
    public float[] timers;
    private bool enteredUpgrades;

    private void Awake()
    {
        // Any later copy destroys itself and returns before subscribing, so only the first
        // instance listens for scene loads.
        if (Instance == null)
        {
            Instance = this;
        }  
        else
        {
            Destroy(gameObject);
            return;
        }
        SceneManager.sceneLoaded += UpgradeLoaded;
        DontDestroyOnLoad(this);
        int i = 0;
        // timers is sized to match ores so Update can index both with the same i. Every timer
        // starts at 0, so each eligible ore collects on its first frame.
        timers = new float[ores.Length];
        foreach (FloatHolder ore in ores)
        {
            timers[i] = 0f;
            i++;
        }
    }

    private void UpgradeLoaded(Scene scene, LoadSceneMode loaded)
    {
        // The flag is only ever set to true, so collection keeps running after leaving the upgrade
        // scene.
        if (scene == SceneManager.GetSceneByName(upgradeScene))
        {
            enteredUpgrades = true;
        }
    }

    void Update()
    {
        if (!enteredUpgrades)
        {
            return;
        }
        for (int i = 0; i < timers.Length; i++)
        {
            FloatHolder ore = ores[i];
            // Timers also count down for locked ores, so they go negative and an ore unlocked
            // later collects on its next frame.
            timers[i] -= Time.deltaTime;
            if (ore.unlocked && ore.oreCollection > 0)
            {
                if (timers[i]<=0)
                {
                    ore.ValueChanged(ore.oreCollection * ore.multipliers.oreCollection);
                    // The next delay is defaultOreTime divided by the ore's oreTime times the
                    // multiplier's oreTime, shifted by a random amount in [-timeOffset,
                    // timeOffset]. With a default of 10, an oreTime of 2 and a multiplier of 1,
                    // the delay is 5 seconds plus or minus timeOffset.
                    timers[i] = defaultOreTime / (ore.oreTime * ore.multipliers.oreTime) - UnityEngine.Random.Range(-timeOffset, timeOffset);
                    OnCollected?.Invoke(i);
                }
            }
        }
    }
}
