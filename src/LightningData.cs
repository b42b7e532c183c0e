/*
 * Weapon data asset extending WeaponPrefData with chain length, chain count, split counts, a delay
 * and an animation clip.
 */
using TowerModuleGame;
using UnityEngine;


[CreateAssetMenu(fileName = "LightningData", menuName = "Scriptable Objects/LightningData")]
public class LightningData : WeaponPrefData
{
    public int startChainLength;
    public int chainLength;
    public int startChainNumber;
    public int chainNumber;
    public int[] chainSplits;
    public int splitNumber;
    public float lightningDelay;
    public AnimationClip lightningAnim;
}
