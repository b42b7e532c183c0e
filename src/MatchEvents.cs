/// <summary>
/// Serializable data records for match state: per-axis int arrays standing in for vectors, an
/// upgrade's float position with its purchased value, a statistic record pairing a stat type with
/// several payload structs, localized stat names, and lock kinds.
/// </summary>
[System.Serializable]
public struct Vector2IntData
{
    /// <summary>
    /// Each axis is a separate array, so the X and Y values live in different arrays.
    /// </summary>
    public int[] x;
    public int[] y;
}

[System.Serializable]
public struct Vector3IntData
{
    public int[] x;
    public int[] y;
    public int[] z;
}

[System.Serializable]
public struct UpgradeData
{
    public float[] pos;
    public int purchased;
}

[System.Serializable]
public struct Vector2Data
{
    public float[] data;
}

[System.Serializable]
public struct StatisticData
{
    public StatsController.StatTypes statType;

    public bool isSuicide;
    
    public WeaponPrefData weaponPref;
    public NewWorld world;
    public NewWeapon weapon;
    public CurrentWorld currentWorld;

    public FireData fireData;
    public LightningData lightningData;
    public ClusterData clusterData;
    public DroneData droneData;
}

[System.Serializable]
public struct StatName
{
    public LocalString[] name;
    public StatsController.StatTypes statType;
}

public enum LockTypes
{
    Ore,
    OreAndWorld,
    Weapon
}
