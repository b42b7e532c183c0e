/*
 * Serializable ore spawning data: ore multiples per world, zones of spawn entries with a chance
 * and id, and a particle record for a VFX graphics buffer.
 */
using UnityEngine;
using UnityEngine.VFX;

[System.Serializable]
public struct WorldToOreMultiples
{
    public int[] oreMultiples;
}

/// <summary>
/// With GraphicsBuffer usage, this struct can be the element type of a buffer read by a Visual
/// Effect Graph.
/// </summary>
[VFXType(VFXTypeAttribute.Usage.GraphicsBuffer)]
public struct OreParticleData
{
    public Vector3 position;
    public int textureIndex;
}

[System.Serializable]
public struct SpawnZoneData
{
    public Zone[] zones;
}

[System.Serializable]
public struct Zone
{
    public Spawn[] spawns;
    public int length;
}

[System.Serializable]
public struct Spawn
{
    public float chance;
    public int id;
}
