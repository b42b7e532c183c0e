/*
 * Snapshots the game state held by a SaveManager into flat, serializable arrays and scalars. The
 * constructor reads each source collection, mostly through SaveNumber, which takes one value from
 * each element into a new array in source order. Index i of such an array therefore belongs to
 * element i of the array it was read from. Nested data is flattened by its own helpers: upgrade
 * dictionaries, weapon damage points and targets, spawn zones, and per-world ore multipliers.
 * Equipped weapons are stored as positions in the weapons array. The three small Setting classes
 * pair a name and a holder with a typed starting value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain arrays and fields, filled only by the constructor from a SaveManager; no values carry
/// keys, so meaning rests on array position.
/// </summary>
[System.Serializable]
public class SaveData
{ 
    /// <summary>
    /// One flag per UnlockedClass, in the order of SaveManager.unlockables.
    /// </summary>
    public bool[] unlockables;
    /// <summary>
    /// One entry per dictionary pair; the grid position travels inside each entry rather than being
    /// implied by its index.
    /// </summary>
    public UpgradeData[] upgrades;
    public UpgradeData[] prestigeUpgrades;
    /// <summary>
    /// One entry per weapon preference, holding its damage points as three equal-length coordinate
    /// arrays.
    /// </summary>
    public Vector3IntData[] targetRanges;
    /// <summary>
    /// One entry per weapon, holding its targets as two equal-length coordinate arrays.
    /// </summary>
    public Vector2IntData[] targets;
    /// <summary>
    /// This and the following ore arrays, through barConversions, share indexing with
    /// SaveManager.ores.
    /// </summary>
    public double[] oreValues;
    public long[] oreDrops;
    public float[] oreTimes;
    public long[] oreCollects;
    public float[] oreCrits;
    public long[] oreCritsMultipliers;
    public long[] barConversions;
    /// <summary>
    /// Indexed like SaveManager.weapons, whereas damages below follows weaponPrefs, a separate
    /// array that may differ in length.
    /// </summary>
    public int[] weaponNums;
    public float[] damages;
    public float[] fireRadii;
    public float[] fireDamages;
    public float[] fireLengths;
    public float[] fireChances;
    public int[] droneMaxAmmos;
    public float[] droneFireRates;
    public float[] droneSpeed;
    public int[] supportBlockTicks;
    public long[] supportBlocksEffectsMultipliers;
    public int[] worldLengths;
    public long[] goldAmounts;
    public long[] tradeValues;
    /// <summary>
    /// One entry per world, each with its zones and per-zone spawn entries.
    /// </summary>
    public SpawnZoneData[] spawnZones;
    public float[] settings;
    //Multipliers
    public long xoreCollection;
    public long xoreDrop;
    public long xgoldAmount;
    public long xbarConversion;
    public long xoreTime;
    public long xoreCritMultiplier;
    public int maxEquip;
    public int[] worldMultipliers;
    /// <summary>
    /// Jagged by world: entry i holds one multiplier per ore multiple of world i.
    /// </summary>
    public WorldToOreMultiples[] singleOreMultiples;
    public bool[] worldSecondUnlocks;
    public bool[] weaponSecondUnlocks;
    public float[] supportChances;
    public float[] fireDownChainChance;
    public float[] fireSideChainChance;
    public long[] batchNumbers;
    public float[] processingSpeeds;
    public bool[] automatics;
    public double[] amountsToCreate;
    public long[] craftAmounts;
    public int[] worldPrestiges;
    public bool[] prestigeUnlocks;
    public int[] maxWorldPrestige;
    public int[] batchesBought;
    public int[] speedsBought;
    public bool[] batchingUnlocks;
    public float[] fireDamageIntervals;
    public int[] cubesAssigned;
    public long[] oreBonuses;
    public int sinkDepth;
    public int[] clusterCount;
    public int[] lightningChainNumbers;
    public int[] lightningChainLengths;
    public float[] tickNumbers;
    public float[] hitRateSinks;
    public int[] explodeRadiuses;
    public int[] sinkDepths;
    public float refundChance;
    /// <summary>
    /// Positions into SaveManager.weapons of the equipped weapons, in the equipped list's order.
    /// </summary>
    public int[] weaponsEquipped;
    public int upgradesUnlocked;
    public int blocksBroken;
    public int cubesUnlocked;
    public int lazerPenetration;
    public int worldSave;
    public int prestigeLevel;
    public float camZoom;
    /// <summary>
    /// Copied directly from SaveManager.cameraSave.
    /// </summary>
    public Vector3 camPos;
    public int cubeMultiplier;
    public bool[] unlockedTips;
    public int currentTip;
    /// <summary>
    /// Taken from the same unlockedTips array as unlockedTips, so both share length and indexing.
    /// </summary>
    public bool[] currentNotifiers;
    /// <summary>
    /// Parallel to maxAmounts: both are read from crafterDatas in the same order.
    /// </summary>
    public bool[] currentMaxes;
    public long[] maxAmounts;
    /// <summary>
    /// Every source array or collection read here must be non-null, since each helper reads its
    /// Length or Count. Assignment order does not matter, because each field is read from the
    /// manager independently.
    /// </summary>
    public SaveData(SaveManager _saveManager)
    {
        this.unlockables = ParseUnlockables(_saveManager.unlockables);
        this.upgrades = ParseUpgrades(_saveManager.upgrades);
        this.prestigeUpgrades = ParseUpgrades(_saveManager.prestigeUpgrades);
        this.targetRanges = ParseVector3Int(_saveManager.weaponPrefs);
        this.targets = ParseVector2Int(_saveManager.weapons);
        // Each lambda picks one member per ore, so all ore arrays come out the same length as
        // SaveManager.ores.
        this.oreValues = this.SaveNumber(_saveManager.ores, (ore) => ore.Value);
        this.oreDrops = this.SaveNumber(_saveManager.ores, (ore) => ore.oreDrop);
        this.oreTimes = this.SaveNumber(_saveManager.ores, (ore) => ore.oreTime);
        this.oreCollects = this.SaveNumber(_saveManager.ores, (ore) => ore.oreCollection);
        this.oreCrits = this.SaveNumber(_saveManager.ores, (ore) => ore.oreCritChance);
        this.oreCritsMultipliers = this.SaveNumber(_saveManager.ores, (ore) => ore.oreCritMultiplier);
        this.barConversions = this.SaveNumber(_saveManager.ores, (ore) => ore.barConversion);
        this.weaponNums = this.SaveNumber(_saveManager.weapons, (weapon) => weapon.number);
        this.damages = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.damage);
        this.fireRadii = this.SaveNumber(_saveManager.fireWeapons, (weapon) => weapon.fireRadius);
        this.fireDamages = this.SaveNumber(_saveManager.fireData, (fire) => fire.fireDamage);
        this.fireLengths = this.SaveNumber(_saveManager.fireData, (fire) => fire.fireDuration);
        this.fireChances = this.SaveNumber(_saveManager.fireWeapons, (weapon) => weapon.fireChance);
        this.worldLengths = this.SaveNumber(_saveManager.worlds, (world) => world.size);
        this.goldAmounts = this.SaveNumber(_saveManager.converters, (converter) => converter.goldAmount);
        this.tradeValues = this.SaveNumber(_saveManager.converters, (converter) => converter.tradeValue);
        // Spawn data walks worlds, zones and cubes together, so it needs its own helper rather
        // than SaveNumber.
        this.spawnZones = SaveSpawns(_saveManager.worlds);
        this.xoreCollection = _saveManager.multipliers.oreCollection;
        this.xoreDrop = _saveManager.multipliers.oreDrop;
        this.xgoldAmount = _saveManager.multipliers.goldAmount;
        this.xbarConversion = _saveManager.multipliers.barConversion;
        this.xoreTime = _saveManager.multipliers.oreTime;
        this.xoreCritMultiplier = _saveManager.multipliers.oreCritMultiplier;
        // Only the capacity is stored here; which weapons are equipped is saved separately below.
        this.maxEquip = _saveManager.weaponsEquipped.maxEquipped;
        this.worldMultipliers = this.SaveNumber(_saveManager.worlds, (world) => world.oreMultiplier);
        this.singleOreMultiples = SaveSingleOreMultiples(_saveManager.worlds);
        this.worldSecondUnlocks = this.SaveNumber(_saveManager.worlds, (world) => world.secondUnlocked);
        this.weaponSecondUnlocks = this.SaveNumber(_saveManager.weapons, (weapon) => weapon.secondUnlocked);
        this.droneFireRates = this.SaveNumber(_saveManager.droneDatas, (drone) => drone.fireRate);
        this.droneMaxAmmos = this.SaveNumber(_saveManager.droneDatas, (drone) => drone.maxAmmo);
        this.droneSpeed = this.SaveNumber(_saveManager.droneDatas, (drone) => drone.droneSpeed);
        this.supportBlockTicks = this.SaveNumber(_saveManager.supportBlockDatas, (block) => block.ticks);
        this.supportBlocksEffectsMultipliers = this.SaveNumber(_saveManager.supportBlockDatas, (block) => block.effectMultiplier);
        this.supportChances = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.supportChance);
        this.fireDownChainChance = this.SaveNumber(_saveManager.fireData, (fire) => fire.downChainChance);
        this.fireSideChainChance = this.SaveNumber(_saveManager.fireData, (fire) => fire.sideChainChance);
        this.batchNumbers = this.SaveNumber(_saveManager.factoryDatas, (factory) => factory.batchNumber);
        this.processingSpeeds = this.SaveNumber(_saveManager.factoryDatas, (factory) => factory.processSpeed);
        this.automatics = this.SaveNumber(_saveManager.factoryDatas, (factory) => factory.auto);
        this.amountsToCreate = this.SaveNumber(_saveManager.ores, (ore) => ore.amountToCreate);
        this.craftAmounts = this.SaveNumber(_saveManager.crafterDatas, (crafter) => crafter.craftAmount);
        this.worldPrestiges = this.SaveNumber(_saveManager.worlds, (world) => world.currentPrestige);
        this.prestigeUnlocks = this.SaveNumber(_saveManager.worlds, (world) => world.prestigeUnlocked);
        this.maxWorldPrestige = this.SaveNumber(_saveManager.worlds, (world) => world.maxPrestige);
        this.batchesBought = this.SaveNumber(_saveManager.factoryDatas, (factory) => factory.batchBought);
        this.speedsBought = this.SaveNumber(_saveManager.factoryDatas, (factory) => factory.speedBought);
        this.batchingUnlocks = this.SaveNumber(_saveManager.crafterDatas, (crafter) => crafter.unlockedBatching);
        this.fireDamageIntervals = this.SaveNumber(_saveManager.fireData, (fire) => fire.fireDamageInterval);
        this.cubesAssigned = this.SaveNumber(_saveManager.minerDatas, (miner) => miner.cubesAssigned);
        this.oreBonuses = this.SaveNumber(_saveManager.ores, (ore) => ore.prestigeOreBonus);
        // The cluster, lightning and later weapon-preference arrays each follow the indexing of
        // the collection they read from.
        this.clusterCount = this.SaveNumber(_saveManager.clusterData, (cluster) => cluster.clusterCount);
        this.lightningChainLengths = this.SaveNumber(_saveManager.lightningDatas, (lightning) => lightning.chainLength);
        this.lightningChainNumbers = this.SaveNumber(_saveManager.lightningDatas, (lightning) => lightning.chainNumber);
        this.tickNumbers = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.tickNumber);
        this.hitRateSinks = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.hitRateSink);
        this.explodeRadiuses = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.explodeRadius);
        this.sinkDepths = this.SaveNumber(_saveManager.weaponPrefs, (weapon) => weapon.sinkDepth);

        this.refundChance = _saveManager.refundChance.refundChance;
        // Converts the equipped weapon objects into their positions in the full weapons array.
        this.weaponsEquipped = this.SaveArray(_saveManager.weapons, _saveManager.weaponsEquipped.weaponsEquipped);
        // Stored with an explicit int cast.
        this.worldSave = (int)_saveManager.currentWorld.worldSelected;
        this.prestigeLevel = _saveManager.prestige.currentLevel;
        this.lazerPenetration = _saveManager.blueLazer.lazerPenetration;
        this.camPos = _saveManager.cameraSave;
        this.camZoom = _saveManager.cameraZoom;
        this.cubesUnlocked = _saveManager.cubesUnlocked.Value;
        this.upgradesUnlocked = _saveManager.upgradesUnlocked.Value;
        this.blocksBroken = _saveManager.blocksBroken.Value;
        this.cubeMultiplier = _saveManager.cubeMultiplier.Value;
        // Two selectors over one tips array give two parallel bool arrays.
        this.unlockedTips = this.SaveNumber(_saveManager.unlockedTips, (tips) => tips.Value);
        this.currentTip = _saveManager.currentTip.Value;
        this.currentNotifiers = this.SaveNumber(_saveManager.unlockedTips, (tips) => tips.secondBool);
        this.maxAmounts = this.SaveNumber(_saveManager.crafterDatas, (crafter) => crafter.maxAmount);
        this.currentMaxes = this.SaveNumber(_saveManager.crafterDatas, (crafter) => crafter.currentlyMax);
    }
    
    /// <summary>
    /// Copies each element's unlocked flag in enumeration order. An empty input gives an empty
    /// array.
    /// </summary>
    bool[] ParseUnlockables(UnlockedClass[] unlockables)
    {
        bool[] unlockablesArray = new bool[unlockables.Length];
        int counter = 0;
        foreach (UnlockedClass unlock in unlockables)
        {
            unlockablesArray[counter] = unlock.unlocked;
            counter++;
        }
        return unlockablesArray;
    }
    /// <summary>
    /// Turns each key/value pair into an UpgradeData. For example, key (3, 1) with value 2 becomes
    /// pos [3, 1] and purchased 2. Array order is whatever order the dictionary enumerates in,
    /// which is why the position is stored with each entry.
    /// </summary>
    UpgradeData[] ParseUpgrades(Dictionary<Vector2, int> upgrades)
    {
        UpgradeData[] upgradesArray = new UpgradeData[upgrades.Count];
        int counter = 0;
        foreach (var upgrade in upgrades)
        {
            // pos is created here as a two-element array, so each entry carries its own copy of
            // the coordinates.
            upgradesArray[counter] = new UpgradeData();
            upgradesArray[counter].pos = new float[2];
            upgradesArray[counter].pos[0] = upgrade.Key.x;
            upgradesArray[counter].pos[1] = upgrade.Key.y;
            upgradesArray[counter].purchased = upgrade.Value;
            counter++;
        }
        return upgradesArray;
    }
    /// <summary>
    /// For each world, copies the multiplier of every ore-multiple entry. A world with three
    /// entries yields an int[3] at the same world index.
    /// </summary>
    WorldToOreMultiples[] SaveSingleOreMultiples(NewWorld[] worlds)
    {
        WorldToOreMultiples[] newOreMultiples = new WorldToOreMultiples[worlds.Length];

        for (int i = 0; i < worlds.Length; i++)
        {
            newOreMultiples[i] = new WorldToOreMultiples();
            newOreMultiples[i].oreMultiples = new int[worlds[i].oreMultiples.Length];
            for (int x = 0; x < worlds[i].oreMultiples.Length; x++)
            {
                newOreMultiples[i].oreMultiples[x] = worlds[i].oreMultiples[x].multiplier;
            }
        }
        return newOreMultiples;
    }
    /// <summary>
    /// For each weapon preference, splits its damagePoints into parallel x, y and z arrays. A point
    /// (4, 2, 7) enumerated first lands at x[0]=4, y[0]=2, z[0]=7.
    /// </summary>
    Vector3IntData[] ParseVector3Int(WeaponPrefData[] data)
    {
        Vector3IntData[] vector3Ints = new Vector3IntData[data.Length];

        int counter = 0;
        foreach (WeaponPrefData pref in data)
        {
            vector3Ints[counter] = new Vector3IntData();
            vector3Ints[counter].x = new int[pref.damagePoints.Count];
            vector3Ints[counter].y = new int[pref.damagePoints.Count];
            vector3Ints[counter].z = new int[pref.damagePoints.Count];
            // Declared inside the outer loop, so each preference's arrays start filling from index
            // 0.
            int subCount = 0;
            foreach (var point in pref.damagePoints)
            {
                vector3Ints[counter].x[subCount] = point.x;
                vector3Ints[counter].y[subCount] = point.y;
                vector3Ints[counter].z[subCount] = point.z;
                subCount++;
            }
            counter++;
        }
        return vector3Ints;
    }
    /// <summary>
    /// Same splitting as ParseVector3Int, but over each weapon's targets, with only x and y.
    /// </summary>
    Vector2IntData[] ParseVector2Int(NewWeapon[] data)
    {
        Vector2IntData[] vector2Ints = new Vector2IntData[data.Length];

        int counter = 0;
        foreach (NewWeapon weapon in data)
        {
            vector2Ints[counter] = new Vector2IntData();
            vector2Ints[counter].x = new int[weapon.targets.Count];
            vector2Ints[counter].y = new int[weapon.targets.Count];
            int subCount = 0;
            foreach (var point in weapon.targets)
            {
                vector2Ints[counter].x[subCount] = point.x;
                vector2Ints[counter].y[subCount] = point.y;
                subCount++;
            }
            counter++;
        }
        return vector2Ints;
    }

    /// <summary>
    /// Maps each selected object to its position in the full array with Array.IndexOf. For example,
    /// scriptables [A, B, C] with selection [C, A] gives [2, 0]. An object missing from the full
    /// array gives -1. A repeated selection repeats its index. If the full array contains an object
    /// twice, the first position is used.
    /// </summary>
    public int[] SaveArray<T1>(T1[] scriptables, List<T1> selectedScriptables) where T1 : ScriptableObject
    {
        int[] returnInts = new int[selectedScriptables.Count];
        for (int i = 0; i < selectedScriptables.Count; i++)
        {
            returnInts[i] = Array.IndexOf(scriptables, selectedScriptables[i]);
        }
        return returnInts;
    }

    /// <summary>
    /// Generic projection: applies selector to each element in index order. Result length always
    /// equals the source length, so every saved array lines up with its source by index.
    /// </summary>
    public T2[] SaveNumber<T1, T2>(T1[] scriptables, Func<T1, T2> selector) where T1 : ScriptableObject
    {
        T2[] returnNumbers = new T2[scriptables.Length];
        for (int i = 0; i < scriptables.Length; i++)
        {
            returnNumbers[i] = selector(scriptables[i]);
        }
        return returnNumbers;
    }

    /// <summary>
    /// Builds one SpawnZoneData per world, one Zone per spawn zone, and one Spawn per cube. Three
    /// counters track the current slot at each level.
    /// </summary>
    public SpawnZoneData[] SaveSpawns(NewWorld[] worlds)
    {
        SpawnZoneData[] returnZoneData = new SpawnZoneData[worlds.Length];

        int _worldCounter = 0;
        int _zoneCounter = 0;
        int _cubeCounter = 0;
        foreach (NewWorld world in worlds)
        {
            returnZoneData[_worldCounter] = new SpawnZoneData();
            returnZoneData[_worldCounter].zones = new Zone[world.spawnZones.Length];
            foreach (SpawnZone zone in world.spawnZones)
            {
                returnZoneData[_worldCounter].zones[_zoneCounter] = new Zone();
                returnZoneData[_worldCounter].zones[_zoneCounter].spawns = new Spawn[zone.cubes.Length];
                returnZoneData[_worldCounter].zones[_zoneCounter].length = zone.zoneSize;
                foreach (Cube cube in zone.cubes)
                {
                    returnZoneData[_worldCounter].zones[_zoneCounter].spawns[_cubeCounter] = new Spawn();
                    // A cube without an ore is saved with id 0.
                    int id = 0;
                    if (cube.ore != null)
                    {
                        id = cube.ore.id;
                    }
                    returnZoneData[_worldCounter].zones[_zoneCounter].spawns[_cubeCounter].id = id;
                    // The cube's spawnZoneChance is copied unchanged, alongside the id.
                    returnZoneData[_worldCounter].zones[_zoneCounter].spawns[_cubeCounter].chance = cube.spawnZoneChance;
                    _cubeCounter++;
                }
                // Reset after each zone so the next zone's spawns fill from index 0.
                _cubeCounter = 0;
                _zoneCounter++;
            }
            _worldCounter++;
            // Reset after each world so the next world's zones fill from index 0.
            _zoneCounter = 0;
        }
        return returnZoneData;
    }
}
/// <summary>
/// A named bool setting with the holder it belongs to and its starting value.
/// </summary>
[System.Serializable]
public class Setting
{
    public string settingName;
    public BoolHolder holder;
    public bool startVal;
}
/// <summary>
/// Float counterpart of Setting, tied to a SettingsHolder.
/// </summary>
[System.Serializable]
public class SettingFloats
{
    public string settingName;
    public SettingsHolder holder;
    public float startVal;
}
/// <summary>
/// Int counterpart of Setting, tied to an IntHolder.
/// </summary>
[System.Serializable]
public class SettingInts
{
    public string settingName;
    public IntHolder holder;
    public int startVal;
}
