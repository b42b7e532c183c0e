/*
 * Declares serializable spawn-zone data: a zone has a size and an array of cubes, and each cube
 * pairs an ore holder with a spawnZoneChance marked SnapFloat(0.1, 0, 1). Spawn3DCubes has no
 * members.
 */
using UnityEngine;

[System.Serializable]
public class Cube
{
    public FloatHolder ore;
    [SnapFloat(0.1f, 0, 1)]
    public float spawnZoneChance;
}

[System.Serializable]
public class SpawnZone
{
    public Cube[] cubes;
    public int zoneSize;
}

public class Spawn3DCubes : MonoBehaviour
{

}
