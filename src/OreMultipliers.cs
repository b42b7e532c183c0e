/*
 * Asset of long multipliers; FloatHolder reads oreDrop and oreCritMultiplier, and FactoryData
 * reads barConversion.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "OreMultipliers", menuName = "Scriptable Objects/OreMultipliers")]
public class OreMultipliers : ScriptableObject
{
    public long oreCollection;
    public long oreDrop;
    public long goldAmount;
    public long barConversion;
    public long oreTime;
    public long oreCritMultiplier;
}
