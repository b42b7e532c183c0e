/*
 * Weapon data asset extending WeaponPrefData with cluster counts and a delay value.
 */
using TowerModuleGame;
using UnityEngine;


[CreateAssetMenu(fileName = "ClusterData", menuName = "Scriptable Objects/ClusterData")]
public class ClusterData : WeaponPrefData
{
    public int startClusterCount;    
    public int clusterCount;
    public float clusterDelay;
}
