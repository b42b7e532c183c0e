/*
 * Keeps one persistent save manager alive across scenes. It moves the game's progress, held in
 * ScriptableObject assets, to and from a JSON save file through SaveSystem, and keeps player
 * settings in PlayerPrefs. On start it loads the settings, then either copies every saved array
 * back onto its assets by position or, when no file exists, resets all assets to their start
 * values. A coroutine re-saves at a fixed interval, and a save is also written on quit, on reset
 * and on destruction. ResetSave writes the settings, deletes the file and reloads, which sends the
 * load down the fresh-start path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// When false, LoadCreatedSave returns at once: no settings or save are loaded, nothing is
    /// reset and the autosave coroutine is never started.
    /// </summary>
    [SerializeField] private bool saveActive;
    [SerializeField] private bool resetSave;
    /// <summary>
    /// Name of the scene that ResetSave loads, and the scene it compares with the active one to
    /// decide whether to rearrange the camera.
    /// </summary>
    [SerializeField] private string upgradesScene;

    /// <summary>
    /// LoadNumbers and the other loaders pair saved entries with these arrays by index, so the
    /// inspector order of each array is what ties a saved value to its asset.
    /// </summary>
    [SerializeField] public UnlockedClass[] unlockables;
    [SerializeField] public NewWeapon[] weapons;
    [SerializeField] public WeaponPrefData[] weaponPrefs;
    [SerializeField] public NewWorld[] worlds;
    [SerializeField] public FloatHolder[] ores;
    /// <summary>
    /// Only fireWeapons is read here; it receives the saved fire radii and fire chances by
    /// position.
    /// </summary>
    [SerializeField] public WeaponPrefData[] fireWeapons, bombWeapons;
    [SerializeField] public FireData[] fireData;
    [SerializeField] public CashConverters[] converters;

    /// <summary>
    /// Seconds AutoRoutine waits between save attempts; with 60, a save is written every 60 seconds
    /// while autoSave is on.
    /// </summary>
    [SerializeField] private float autoInterval;

    [SerializeField] private CurrentLanguage currentLanguage;

    [SerializeField] public CurrentWorld currentWorld;
    [SerializeField] public WeaponsEquipped weaponsEquipped;
    [SerializeField] private NewWeapon pistol;
    [SerializeField] public OreMultipliers multipliers;
    [SerializeField] public PrestigeLevel prestige;

    [SerializeField] public LightningData[] lightningDatas;
    [SerializeField] public ClusterData[] clusterData;
    [SerializeField] public DroneData[] droneDatas;
    [SerializeField] public SupportBlockData[] supportBlockDatas;
    [SerializeField] public FactoryData[] factoryDatas;
    [SerializeField] public CrafterData[] crafterDatas;
    [SerializeField] public MinerData[] minerDatas;
    [SerializeField] public NewWeapon[] drones;

    [SerializeField] public RefundChance refundChance;
    [SerializeField] public Setting[] boolSettings;
    [SerializeField] public SettingFloats[] floatSettings;
    [SerializeField] public SettingInts[] intSettings;
    /// <summary>
    /// Camera position and zoom copied into cameraSave and cameraZoom when no save exists.
    /// </summary>
    [SerializeField] private Vector3 cameraStartPos;
    [SerializeField] private float cameraStartZoom;

    [SerializeField] public IntHolder blocksBroken;
    [SerializeField] public IntHolder upgradesUnlocked;
    [SerializeField] public IntHolder cubesUnlocked;

    [SerializeField] private AchievementDebugger achievementDebugger;

    [SerializeField] public WeaponPrefData blueLazer;
    [SerializeField] public IntHolder cubeMultiplier;

    [SerializeField] public BoolHolder[] unlockedTips;
    [SerializeField] public IntHolder currentTip;

    [HideInInspector] public Vector3 cameraSave;
    [HideInInspector] public float cameraZoom;

    public Dictionary<Vector2, int> upgrades;//Dictionary for storing upgrades in a 2d grid, x and y represent the row and column of the grid. The int within represents the state of the upgrade (is it bought, if so how many times, if it isn't bought at all should have an entry of 0)
    /// <summary>
    /// Same grid-keyed layout as upgrades, filled from the save's prestigeUpgrades list.
    /// </summary>
    public Dictionary<Vector2, int> prestigeUpgrades;
    public bool autoSave;
    [HideInInspector] public bool prestigeLoaded;
    
    /// <summary>
    /// Handle to the running autosave loop; the no-save branch checks it so a reload does not start
    /// a second loop.
    /// </summary>
    Coroutine autoRoutine;

    public static SaveManager instance; //Singleton instance of this class

    private void Awake()
    {
        // Runs before the singleton check, so even a duplicate manager resets each drone's target
        // set to just the origin cell (0, 0).
        foreach(NewWeapon drone in drones)
        {
            drone.targets = new HashSet<Vector2Int>();
            drone.targets.Add(new Vector2Int(0, 0));
        }
        // The first manager becomes the shared instance and survives scene loads; any later one is
        // destroyed, so only one set of asset state is managed.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void ClearAchievements()
    {
        // Zeroes the three achievement counters that SetStartValues and LoadCreatedSave also
        // write, then clears the debugger's achievements.
        cubesUnlocked.Value = 0;
        upgradesUnlocked.Value = 0;
        blocksBroken.Value = 0;
        achievementDebugger.ClearAllAchievements();
    }

    private void Start()
    {
        // The dictionaries must exist before LoadCreatedSave, because LoadUpgrades and
        // LoadPrestigeUpgrades add into them rather than creating them.
        upgrades = new Dictionary<Vector2, int>();
        prestigeUpgrades = new Dictionary<Vector2, int>();
        prestigeLoaded = false;

        LoadCreatedSave();
    }

    /// <summary>
    /// True until a save has been written or loaded; the no-save branch of LoadCreatedSave sets it
    /// back to true.
    /// </summary>
    public bool noSave = true;

    public void CreateNewSave() //Creates a new save file using the CreateSave method from the SaveSystem class using the gathered save data from this save manager
    {
        SaveSystem.CreateSave(this);
        // Booleans go into PlayerPrefs as 1 or 0, and the language as its enum's integer value;
        // LoadSettings reverses both conversions.
        PlayerPrefs.SetInt("auto", autoSave ? 1 : 0);
        PlayerPrefs.SetInt("lang", ((int)currentLanguage.language));

        noSave = false;

        // Each setting is stored under its own settingName, so two settings with the same name
        // would overwrite each other's key.
        foreach(SettingFloats setting in floatSettings)
        {
            PlayerPrefs.SetFloat(setting.settingName, setting.holder.Value);
        }
        foreach(Setting setting in boolSettings)
        {
            PlayerPrefs.SetInt(setting.settingName, setting.holder.Value ? 1 : 0);
        }
        foreach(SettingInts setting in intSettings)
        {
            PlayerPrefs.SetInt(setting.settingName, setting.holder.Value);
        }
    }

    /// <summary>
    /// Reads the values CreateNewSave stored in PlayerPrefs. A missing "auto" key means autosave
    /// on, a missing "lang" key means English, and each setting whose key is missing takes its
    /// startVal.
    /// </summary>
    public void LoadSettings()
    {
        if(PlayerPrefs.HasKey("auto"))
        {
            autoSave = PlayerPrefs.GetInt("auto", 0) == 1 ? true : false;
        }
        if (!PlayerPrefs.HasKey("auto"))
        {
            autoSave = true;
        }

        if(PlayerPrefs.HasKey("lang"))
        {
            currentLanguage.language = (CurrentLanguage.Languages)PlayerPrefs.GetInt("lang");
        }
        if(!PlayerPrefs.HasKey("lang"))
        {
            currentLanguage.language = CurrentLanguage.Languages.English;
        }
        
        foreach(SettingFloats setting in floatSettings)
        {
            if(PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = PlayerPrefs.GetFloat(setting.settingName);
            }
            if(!PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = setting.startVal;
            }
        }
        foreach(Setting setting in boolSettings)
        {
            if (PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = PlayerPrefs.GetInt(setting.settingName, 0) == 1 ? true : false;
            }
            if (!PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = setting.startVal;
            }
        }
        foreach (SettingInts setting in intSettings)
        {
            if (PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = PlayerPrefs.GetInt(setting.settingName);
            }
            if (!PlayerPrefs.HasKey(setting.settingName))
            {
                setting.holder.Value = setting.startVal;
            }
        }
    }
    /// <summary>
    /// Puts every managed asset back to its start state for a new game. Since the progress lives in
    /// ScriptableObject assets, values left from earlier play would otherwise carry over.
    /// </summary>
    private void SetStartValues()
    {
        foreach (UnlockedClass unclass in unlockables)
        {
            unclass.unlocked = false;
            unclass.secondUnlocked = false;
        }
        foreach (NewWeapon weapon in weapons)
        {
            // AssignHashSet builds a new set, so later changes to targets or damagePoints leave
            // the start arrays untouched.
            weapon.targets = AssignHashSet(weapon.startTargets);
            weapon.number = weapon.startNumber;
            weapon.UnEquipWeapon();
        }
        foreach (WeaponPrefData pref in weaponPrefs)
        {
            pref.damagePoints = AssignHashSet(pref.StartDamagePoints);
            pref.fireChance = pref.startFireChance;
            pref.fireRadius = pref.startFireRadius;
            pref.damage = pref.startDamage;
            pref.lazerPenetration = pref.startLazerPenetration;
            pref.supportChance = pref.startSupportChance;
            pref.tickNumber = pref.startTickNumber;
            pref.hitRateSink = pref.startHitRateSink;
            pref.sinkDepth = pref.startSinkDepth;
            pref.explodeRadius = 0;
            
        }
        foreach (DroneData drone in droneDatas)
        {
            drone.droneSpeed = drone.startDroneSpeed;
            drone.fireRate = drone.startFireRate;
            drone.maxAmmo = drone.startMaxAmmo;
        }
        foreach(LightningData data in lightningDatas)
        {
            data.chainNumber = data.startChainNumber;
            data.chainLength = data.startChainLength;
        }
        foreach(ClusterData data in clusterData)
        {
            data.clusterCount = data.startClusterCount;
        }
        refundChance.refundChance = 0;

        foreach (FireData fire in fireData)
        {
            fire.fireDamage = fire.startDamage;
            fire.fireDuration = fire.startDuration;
            fire.downChainChance = fire.startDownChainChance;
            fire.sideChainChance = fire.startSideChainChance;
            fire.fireDamageInterval = fire.startFireDamageInterval;
        }
        foreach(FactoryData factory in factoryDatas)
        {
            factory.batchNumber = factory.startBatchNumber;
            factory.processSpeed = factory.startProcessSpeed;
            factory.speedBought = 0;
            factory.batchBought = 0;
            factory.auto = false;
        }
        foreach (FloatHolder ore in ores)
        {
            ore.oreDrop = 1;
            ore.oreCollection = 1;
            ore.oreTime = 1f;

            ore.Value = 0;
            // Ore crits start at a multiplier of 2 with a chance of 0, so crits do nothing until
            // the chance is raised.
            ore.oreCritMultiplier = 2;
            ore.oreCritChance = 0;

            ore.barConversion = 1;

            ore.amountToCreate = 0;
            ore.prestigeOreBonus = 0;
        }

        foreach(CrafterData crafter in crafterDatas)
        {
            crafter.craftAmount = 0;
            crafter.unlockedBatching = false;
            crafter.craftAmount = 0;
            crafter.maxAmount = 0;
            crafter.currentlyMax = false;
        }
        foreach(MinerData miner in minerDatas)
        {
            miner.cubesAssigned = 0;
        }

        foreach(SupportBlockData supportBlock in supportBlockDatas)
        {
            supportBlock.effectMultiplier = supportBlock.startEffectMultiplier;
            supportBlock.ticks = supportBlock.startTicks;
        }
        foreach (CashConverters converter in converters)
        {
            converter.tradeValue = converter.startTradeValue;
            converter.goldAmount = converter.startGoldAmount;
        }
        foreach (NewWorld world in worlds)
        {
            // Deep-copies the start layout so that editing a world's spawn zones at runtime does
            // not change startSpawnZone.
            world.spawnZones = CopySpawnZones(world.startSpawnZone);
            world.size = world.startSize;
            world.oreMultiplier = 1;
            foreach (SingleOreMultiple single in world.oreMultiples)
            {
                single.multiplier = 1;
            }
            world.currentPrestige = 0;
            world.prestigeUnlocked = false;
            world.maxPrestige = 0;
        }
        currentWorld.worldSelected = CurrentWorld.Worlds.Dirt;

        // The equipped list is cleared and the limit set to 1 before the pistol is equipped, which
        // leaves the pistol as the only starting weapon.
        weaponsEquipped.Reset();
        weaponsEquipped.maxEquipped = 1;
        pistol.EquipWeapon();

        multipliers.oreCritMultiplier = 1;
        multipliers.oreDrop = 1;
        multipliers.barConversion = 1;
        multipliers.oreCollection = 1;
        multipliers.oreTime = 1;
        multipliers.goldAmount = 1;

        prestige.maxLevel = 0;
        prestige.currentLevel = 0;

        autoSave = true;

        cameraSave = cameraStartPos;
        cameraZoom = cameraStartZoom;

        blueLazer.lazerPenetration = blueLazer.startLazerPenetration;
        blueLazer.damage = blueLazer.startDamage;

        cubeMultiplier.Value = 0;

        upgradesUnlocked.Value = 0;
        cubesUnlocked.Value = 0;
        blocksBroken.Value = 0;

        currentTip.Value = 0;
        foreach(BoolHolder boolHolder in unlockedTips)
        {
            boolHolder.Value = false;
            boolHolder.secondBool = false;
        }
    }
    /// <summary>
    /// Returns a new set holding the array's elements; null or empty input gives an empty set, and
    /// duplicate elements collapse into one entry.
    /// </summary>
    private HashSet<T> AssignHashSet<T>(T[] array)
    {
        HashSet<T> newHash = new HashSet<T>();
        if(array == null)
        {
            return newHash;
        }
        if (array.Length == 0)
        {
            return newHash;
        }

        foreach (T pos in array)
        {
            newHash.Add(pos);
        }
        return newHash;
    }

    private void LoadCreatedSave() //Loads the save data from the save file (created in the SaveSystem class) and assigns the gathered save data back to thhis save manager
    {
        
        // With saving turned off, the assets keep whatever values they already hold.
        if(!saveActive)
        {
            return;
        }

        SaveData saveData = SaveSystem.LoadSave();
        // Settings come from PlayerPrefs, not the save file, so they are loaded before the null
        // check and apply whether or not a file exists.
        LoadSettings();

        // A null result means SaveSystem found no file; the game then starts fresh from start
        // values, and autosave begins unless it is already running.
        if (saveData == null)
        {
            SetStartValues();
            noSave = true;
            if (autoRoutine == null)
            {
                autoRoutine = StartCoroutine(AutoRoutine());
            }
            
            return;
        }

        noSave = false;

        LoadUnlockables(saveData);
        LoadUpgrades(upgrades, saveData);
        LoadPrestigeUpgrades(prestigeUpgrades, saveData);
        LoadTargetRanges(saveData);
        LoadTargets(saveData);
        // Each LoadNumbers call copies one saved array onto one field of the matching assets by
        // index; an array shorter than its assets leaves the remaining assets with their current
        // values.
        LoadNumbers<FloatHolder, double>(ores, saveData.oreValues, (ore, value) => ore.Value = value);
        LoadNumbers<FloatHolder, long>(ores, saveData.oreDrops, (ore, value) => ore.oreDrop = value);
        LoadNumbers<FloatHolder, float>(ores, saveData.oreTimes, (ore, value) => ore.oreTime = value);
        LoadNumbers<FloatHolder, long>(ores, saveData.oreCritsMultipliers, (ore, value) => ore.oreCritMultiplier = value);
        LoadNumbers<FloatHolder, float>(ores, saveData.oreCrits, (ore, value) => ore.oreCritChance = value);
        LoadNumbers<FloatHolder, long>(ores, saveData.barConversions, (ore, value) => ore.barConversion = value);
        LoadNumbers<FloatHolder, long>(ores, saveData.oreCollects, (ore, value) => ore.oreCollection = value);

        LoadNumbers<CashConverters, long>(converters, saveData.goldAmounts, (converter, value) => converter.goldAmount = value);
        LoadNumbers<CashConverters, long>(converters, saveData.tradeValues, (converter, value) => converter.tradeValue = value);
        LoadNumbers<NewWeapon, int>(weapons, saveData.weaponNums, (weapon, value) => weapon.number = value);

        LoadNumbers<WeaponPrefData, float>(weaponPrefs, saveData.damages, (weapon, value) => weapon.damage = value);
        LoadNumbers<WeaponPrefData, float>(fireWeapons, saveData.fireRadii, (weapon, value) => weapon.fireRadius = value);
        LoadNumbers<WeaponPrefData, float>(fireWeapons, saveData.fireChances, (weapon, value) => weapon.fireChance = value);
        LoadNumbers<FireData, float>(fireData, saveData.fireDamages, (fire, value) => fire.fireDamage = value);
        LoadNumbers<FireData, float>(fireData, saveData.fireLengths, (fire, value) => fire.fireDuration = value);
        LoadNumbers<FireData, float>(fireData, saveData.fireDamageIntervals, (fire, value) => fire.fireDamageInterval = value);

        LoadNumbers<NewWorld, int>(worlds, saveData.worldLengths, (world, value) => world.size = value);
        LoadNumbers<NewWorld, int>(worlds, saveData.worldMultipliers, (world, value) => world.oreMultiplier = value);
        // This is the only saved array that is checked for null before loading, so a save without
        // single ore multipliers keeps the current per-ore values.
        if (saveData.singleOreMultiples != null)
        {
            LoadSingleOreMultiples(saveData);
        }
        LoadNumbers<NewWorld, bool>(worlds, saveData.worldSecondUnlocks, (world, value) => world.secondUnlocked = value);
        LoadNumbers<NewWeapon, bool>(weapons, saveData.weaponSecondUnlocks, (weapon, value) => weapon.secondUnlocked = value);
        LoadNumbers<DroneData, int>(droneDatas, saveData.droneMaxAmmos, (drone, value) => drone.maxAmmo = value);
        LoadNumbers<DroneData, float>(droneDatas, saveData.droneFireRates, (drone, value) => drone.fireRate = value);
        LoadNumbers<DroneData, float>(droneDatas, saveData.droneSpeed, (drone, value) => drone.droneSpeed = value);

        LoadNumbers<SupportBlockData, int>(supportBlockDatas, saveData.supportBlockTicks, (block, value) => block.ticks = value);
        LoadNumbers<SupportBlockData, long>(supportBlockDatas, saveData.supportBlocksEffectsMultipliers, (block, value) => block.effectMultiplier = value);
        LoadNumbers<WeaponPrefData, float>(weaponPrefs, saveData.supportChances, (weapon, value) => weapon.supportChance = value);
        LoadNumbers<FireData, float>(fireData, saveData.fireDownChainChance, (fire, value) => fire.downChainChance = value);
        LoadNumbers<FireData, float>(fireData, saveData.fireSideChainChance, (fire, value) => fire.sideChainChance = value);

        LoadNumbers<FactoryData, long>(factoryDatas, saveData.batchNumbers, (factory, value) => factory.batchNumber = value);
        LoadNumbers<FactoryData, float>(factoryDatas, saveData.processingSpeeds, (factory, value) => factory.processSpeed = value);
        LoadNumbers<FactoryData, bool>(factoryDatas, saveData.automatics, (factory, value) => factory.auto = value);
        LoadNumbers<FloatHolder, double>(ores, saveData.amountsToCreate, (ore, value) => ore.amountToCreate = value);
        LoadNumbers<CrafterData, long>(crafterDatas, saveData.craftAmounts, (crafter, value) => crafter.craftAmount = value);

        LoadNumbers<NewWorld, int>(worlds, saveData.worldPrestiges, (world, value) => world.currentPrestige = value);
        LoadNumbers<NewWorld, bool>(worlds, saveData.prestigeUnlocks, (world, value) => world.prestigeUnlocked = value);
        LoadNumbers<NewWorld, int>(worlds, saveData.maxWorldPrestige, (world, value) => world.maxPrestige = value);

        LoadNumbers<FactoryData, int>(factoryDatas, saveData.batchesBought, (factory, value) => factory.batchBought = value);
        LoadNumbers<FactoryData, int>(factoryDatas, saveData.speedsBought, (factory, value) => factory.speedBought = value);
        LoadNumbers<CrafterData, bool>(crafterDatas, saveData.batchingUnlocks, (crafter, value) => crafter.unlockedBatching = value);
        LoadNumbers<MinerData, int>(minerDatas, saveData.cubesAssigned, (miner, value) => miner.cubesAssigned = value);
        LoadNumbers<FloatHolder, long>(ores, saveData.oreBonuses, (ore, value) => ore.prestigeOreBonus = value);

        LoadNumbers<LightningData, int>(lightningDatas, saveData.lightningChainNumbers, (data, value) => data.chainNumber = value);
        LoadNumbers<LightningData, int>(lightningDatas, saveData.lightningChainLengths, (data, value) => data.chainLength = value);
        LoadNumbers<ClusterData, int>(clusterData, saveData.clusterCount, (data, value) => data.clusterCount = value);
        LoadNumbers<WeaponPrefData, float>(weaponPrefs, saveData.tickNumbers, (data, value) => data.tickNumber = value);
        LoadNumbers<WeaponPrefData, float>(weaponPrefs, saveData.hitRateSinks, (data, value) => data.hitRateSink = value);
        LoadNumbers<WeaponPrefData, int>(weaponPrefs, saveData.explodeRadiuses, (data, value) => data.explodeRadius = value);
        LoadNumbers<WeaponPrefData, int>(weaponPrefs, saveData.sinkDepths, (data, value) => data.sinkDepth = value);


        upgradesUnlocked.Value = saveData.upgradesUnlocked;
        cubesUnlocked.Value = saveData.cubesUnlocked;
        blocksBroken.Value = saveData.blocksBroken;

        cubeMultiplier.Value = saveData.cubeMultiplier;

        // The limit is restored before LoadWeaponsEquipped re-equips the saved weapon indices.
        weaponsEquipped.maxEquipped = saveData.maxEquip;
        LoadWeaponsEquipped(weaponsEquipped, saveData.weaponsEquipped);
        blueLazer.lazerPenetration = saveData.lazerPenetration;

        refundChance.refundChance = saveData.refundChance;

        currentWorld.worldSelected = (CurrentWorld.Worlds)saveData.worldSave;

        currentWorld.worldSelected = CurrentWorld.Worlds.Dirt;
        // Rebuilds each world's spawn zones from the saved ore ids and chances, replacing whatever
        // SetStartValues or an earlier load put there.
        LoadSpawns(saveData);
        multipliers.oreCritMultiplier = saveData.xoreCritMultiplier;
        multipliers.oreDrop = saveData.xoreDrop;
        multipliers.barConversion = saveData.xbarConversion;
        multipliers.oreCollection = saveData.xoreCollection;
        multipliers.oreTime = saveData.xoreTime;
        multipliers.goldAmount = saveData.xgoldAmount;
        cameraSave = saveData.camPos;
        cameraZoom = saveData.camZoom;

        prestige.maxLevel = 0;
        prestige.currentLevel = saveData.prestigeLevel;

        // In this branch the handle is not checked before the coroutine is started.
        autoRoutine = StartCoroutine(AutoRoutine());

        LoadNumbers<BoolHolder, bool>(unlockedTips, saveData.unlockedTips, (data, value) => data.Value = value);
        LoadNumbers<BoolHolder, bool>(unlockedTips, saveData.currentNotifiers, (data, value) => data.secondBool = value);

        currentTip.Value = saveData.currentTip;

        //crafter unlocks
        LoadNumbers<CrafterData, long>(crafterDatas, saveData.maxAmounts, (data, value) => data.maxAmount = value);
        LoadNumbers<CrafterData, bool>(crafterDatas, saveData.currentMaxes, (data, value) => data.currentlyMax = value);
    }
    /// <summary>
    /// CreateNewSave first writes the current settings to PlayerPrefs; deleting the file then sends
    /// LoadCreatedSave into its no-save branch. That branch resets every asset while LoadSettings
    /// restores the kept settings.
    /// </summary>
    public void ResetSave()
    {
        CreateNewSave();
        SaveSystem.DeleteSave();

        // The no-save branch never clears these, so they are replaced here to drop the old upgrade
        // state.
        upgrades = new Dictionary<Vector2, int>();
        prestigeUpgrades = new Dictionary<Vector2, int>();
        prestigeLoaded = false;

        LoadCreatedSave();
        // The active scene is read before the load starts; ArrangeCam is called only when the
        // player was already in the upgrades scene.
        bool upgradesScreen = SceneManager.GetActiveScene().name == upgradesScene;
        SceneManager.LoadSceneAsync(upgradesScene);
        if(upgradesScreen)
        {
            CameraSaveScript.instance.ArrangeCam();
        }
    }
    public void Quit()
    {
        // Saves whether or not autoSave is on, then exits the application.
        CreateNewSave();
        Application.Quit();
    }

    IEnumerator AutoRoutine()
    {
        // Runs for the life of the manager; turning autoSave off skips the saves but does not stop
        // the loop.
        while (true)
        {
            yield return new WaitForSeconds(autoInterval);

            if(autoSave)
            {
                CreateNewSave();
            }
        }
    }

    private void OnDestroy()
    {
        // Saves when the manager is destroyed, for example when the application closes, but only
        // while autoSave is on.
        if (autoSave)
        {
            CreateNewSave();
        }
    }

    /// <summary>
    /// Sets only the unlocked flag, by position: saved entry i goes to unlockables[i], so more
    /// saved flags than unlockables would index past the array and throw.
    /// </summary>
    public void LoadUnlockables(SaveData data)
    {
        int count = 0;

        foreach (bool active in data.unlockables)
        {
            unlockables[count].unlocked = active;
            count++;
        }
    }
    /// <summary>
    /// Turns each saved pos pair into a Vector2 key. Dictionary.Add throws on a key that is already
    /// present, so the dictionary passed in must start empty, as Start and ResetSave ensure.
    /// </summary>
    public void LoadUpgrades(Dictionary<Vector2, int> upgrades, SaveData data)
    {
        foreach (UpgradeData upgrade in data.upgrades)
        {
            Vector2 pos = new Vector2(upgrade.pos[0], upgrade.pos[1]);

            upgrades.Add(pos, upgrade.purchased);
        }
    }
    public void LoadPrestigeUpgrades(Dictionary<Vector2, int> upgrades, SaveData data)
    {
        foreach (UpgradeData upgrade in data.prestigeUpgrades)
        {
            Vector2 pos = new Vector2(upgrade.pos[0], upgrade.pos[1]);

            upgrades.Add(pos, upgrade.purchased);
        }
    }
    /// <summary>
    /// Row i of the saved multipliers goes to worlds[i]. The inner loop runs over the world's
    /// current oreMultiples, so each saved row needs at least that many entries.
    /// </summary>
    private void LoadSingleOreMultiples(SaveData saveData)
    {
        for (int i = 0; i < saveData.singleOreMultiples.Length; i++)
        {
            for (int j = 0; j < worlds[i].oreMultiples.Length; j++)
            {
                worlds[i].oreMultiples[j].multiplier = saveData.singleOreMultiples[i].oreMultiples[j];
            }
        }
    }
   
    /// <summary>
    /// Saved ids are indices into the weapons array. Every weapon is unequipped first, so only the
    /// saved ones end up equipped. When any are equipped, slot 0 is then selected.
    /// </summary>
    public void LoadWeaponsEquipped(WeaponsEquipped weaponsEquipped, int[] weaponIds)
    {
        weaponsEquipped.Reset();

        foreach (NewWeapon weapon in weapons)
        {
            weapon.UnEquipWeapon();
        }

        foreach (int weaponId in weaponIds)
        {
            weapons[weaponId].EquipWeapon();
        }

        if(weaponsEquipped.weaponsEquipped.Count != 0)
        {
            weaponsEquipped.SetWeapon(0);
        }
    }
    /// <summary>
    /// Rebuilds each weapon pref's damage points from three parallel arrays; with x=[1,2], y=[0,0],
    /// z=[3,4] the set holds (1,0,3) and (2,0,4). The y and z arrays must be at least as long as x.
    /// </summary>
    public void LoadTargetRanges(SaveData data)
    {
        int count = 0;
        
        foreach (Vector3IntData range in data.targetRanges)
        {
            weaponPrefs[count].damagePoints = new HashSet<Vector3Int>();
            for(int i = 0; i < range.x.Length; i++)
            {
                weaponPrefs[count].damagePoints.Add(new Vector3Int(range.x[i], range.y[i], range.z[i]));
            }
            count++;
        }
    }
    /// <summary>
    /// Replaces weapons[count].targets with a new set built from the parallel x and y arrays,
    /// pairing entries by index as LoadTargetRanges does.
    /// </summary>
    public void LoadTargets(SaveData data)
    {
        int count = 0;

        foreach (Vector2IntData range in data.targets)
        {
            weapons[count].targets = new HashSet<Vector2Int>();
            for (int i = 0; i < range.x.Length; i++)
            {
                weapons[count].targets.Add(new Vector2Int(range.x[i], range.y[i]));
            }
            count++;
        }
    }

    /// <summary>
    /// The saved array drives the loop, so it must not be longer than scriptables; an extra entry
    /// would index past the end and throw.
    /// </summary>
    public void LoadNumbers<T, T2>(T[] scriptables, T2[] array, Action<T, T2> setter) where T: ScriptableObject
    {
        int count = 0;

        foreach (T2 assignVar in array)
        {
            setter(scriptables[count], assignVar); //Sets a given object instance inside of an array of instances with a given value, the setter function here tells the compile what variable we're assigning to.
            count++;
        }
    }
    /// <summary>
    /// zoneCount and spawnCount go back to 0 after each world and each zone, so cube and zone
    /// indices restart inside every new array.
    /// </summary>
    private void LoadSpawns(SaveData data)
    {
        int worldCount = 0;
        int zoneCount = 0;
        int spawnCount = 0;
        foreach(SpawnZoneData spawnzoneData in data.spawnZones)
        {
            worlds[worldCount].spawnZones = new SpawnZone[spawnzoneData.zones.Length];
            foreach (Zone zone in spawnzoneData.zones)
            {
                worlds[worldCount].spawnZones[zoneCount] = new SpawnZone();
                worlds[worldCount].spawnZones[zoneCount].cubes = new Cube[zone.spawns.Length];
                worlds[worldCount].spawnZones[zoneCount].zoneSize = zone.length;
                foreach(Spawn spawn in zone.spawns)
                {
                    worlds[worldCount].spawnZones[zoneCount].cubes[spawnCount] = new Cube();
                    // Ores are saved as ids and resolved back to the shared FloatHolder assets; an
                    // id with no match leaves the cube's ore null.
                    worlds[worldCount].spawnZones[zoneCount].cubes[spawnCount].ore = ReturnOre(spawn.id);
                    worlds[worldCount].spawnZones[zoneCount].cubes[spawnCount].spawnZoneChance = spawn.chance;
                    spawnCount++;
                }
                zoneCount++;
                spawnCount = 0;
            }
            worldCount++;
            zoneCount = 0;
        }
    }
    /// <summary>
    /// Linear search that returns the first ore whose id matches, or null when none does.
    /// </summary>
    FloatHolder ReturnOre(int id)
    {
        foreach(FloatHolder ore in ores)
        {
            if(ore.id == id)
            {
                
                return ore;
            }
        }
        return null;
    }
    /// <summary>
    /// The SpawnZone and Cube objects are new, but each copied cube still refers to the same ore
    /// asset as the original.
    /// </summary>
    SpawnZone[] CopySpawnZones(SpawnZone[] original)
    {
        SpawnZone[] newSpawnZones = new SpawnZone[original.Length];

        for (int i = 0; i < original.Length; i++)
        {
            SpawnZone originalZone = original[i];
            SpawnZone newSpawnZone = new SpawnZone();
            newSpawnZone.cubes = new Cube[originalZone.cubes.Length];
            for(int j = 0; j < originalZone.cubes.Length; j++)
            {
                Cube originalCube = originalZone.cubes[j];
                Cube newCopyCube = new Cube();
                newCopyCube.ore = originalCube.ore;
                newCopyCube.spawnZoneChance = originalCube.spawnZoneChance;
                newSpawnZone.cubes[j] = newCopyCube;
            }
            newSpawnZone.zoneSize = originalZone.zoneSize;
            newSpawnZones[i] = newSpawnZone;
        }

        return newSpawnZones;
    }
}
