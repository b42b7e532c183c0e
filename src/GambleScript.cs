/*
 * On impact it damages the struck block and, when isBomb is set, plays the block-hit effect. It
 * then damages one neighbour, chosen at random from damagePoints, if a block exists there, and
 * plays bombSound. The projectile removes itself from spikes both in OnDestroy and in
 * RemoveSpikes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GambleScript : BulletMove
{
    [SerializeField] private PosToBlock posToblock;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private bool isBomb;
    [SerializeField] private AudioClip bombSound;
    [SerializeField] private XZtoGameOBjects spikes;

    protected override void DealDamage() 
    {
        if(objToDamage == null)
        {
            return;
        }

        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();
        Vector3Int position = blockHealth.perfectPos;
        GameObject block = posToblock.Value[position];

        blockHealth.TakeDamage(weaponPrefData.damage);

            if(isBomb)
            {
                block.GetComponent<BlockEffect>().BlockHit(weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            }
            
        

        // Returning here also skips the sound, so only weapons with damagePoints play it.
        if (weaponPrefData.damagePoints == null)
        {
            return;
        }

        // Pick one random side point
        int randI = UnityEngine.Random.Range(0, weaponPrefData.damagePoints.Count);
        Vector3Int sidePos = position + weaponPrefData.damagePoints.ElementAt(randI);
        if (blockPositions.Value.Contains(sidePos))
        {
            posToblock.Value[sidePos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
        }

        SoundManager.instance.PlaySound(bombSound);

    }
    void OnDestroy()
    {
        base.OnDestroy();
        if (spikes.Value.ContainsValue(gameObject))
        {
            spikes.Remove(gameObject);

        }


    }

    /// <summary>
    /// Removes its own spikes entry before running the base cleanup.
    /// </summary>
    protected override void RemoveSpikes()
    {
        if (spikes.Value.ContainsValue(gameObject))
        {
            spikes.Remove(gameObject);
        }
        base.RemoveSpikes();
    }
}
