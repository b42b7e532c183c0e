/*
 * Base for bombs that damage blocks on a 3D integer grid. Each damage method first checks the
 * grid's position set. It then looks up the block object, plays a hit effect and applies the
 * weapon's damage to the block's health.
 */
using UnityEngine;

public class GeneralBomb : BulletMove
{
    /// <summary>
    /// Maps a grid position to its block object; only positions found in blockPositions are looked
    /// up.
    /// </summary>
    [SerializeField] private PosToBlock posToblock;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] protected AudioClip bombSound;

    protected void DamagePoint(Vector3Int position , bool isMain)
    {
        // Empty cells and positions off the grid are skipped silently, so callers can pass any
        // offset.
        if(!blockPositions.Value.Contains(position))
            return;
        
        GameObject block = posToblock.Value[position];
        
            // The main point uses the main animation and texture, and every other point uses the
            // side ones; both also pass the shared block animation and effect.
            if(isMain)
            {  block.GetComponent<BlockEffect>().BombEffect(weaponPrefData.mainAnim , weaponPrefData.mainTexture ,
                                                            weaponPrefData.blockAnim , weaponPrefData.blockEffect);}
            if(!isMain)
            { block.GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim , weaponPrefData.sideTexture ,
                                                            weaponPrefData.blockAnim , weaponPrefData.blockEffect);}


        // Health sits on a child object, so it is found with GetComponentInChildren.
        block.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
        


    }
    /// <summary>
    /// Gives a simpler hit effect than DamagePoint, with no main or side choice, and deals the same
    /// damage.
    /// </summary>
    protected void BlockHitDamage(Vector3Int position )
    {
        if(!blockPositions.Value.Contains(position))
            return;

        GameObject block = posToblock.Value[position];
        block.GetComponent<BlockEffect>().BlockHit(weaponPrefData.blockAnim , weaponPrefData.blockEffect);
        block.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);

    }
     /// <summary>
     /// Same as DamagePoint, plus a chance to set the block on fire with the given fire data.
     /// </summary>
     protected void DamageFirePoint(Vector3Int position , bool isMain , FireData fireData)
    {
        if(!blockPositions.Value.Contains(position))
            return;
        
        GameObject block = posToblock.Value[position];
        
            if(isMain)
            {block.GetComponent<BlockEffect>().BombEffect(weaponPrefData.mainAnim , weaponPrefData.mainTexture , 
                                                            weaponPrefData.blockAnim , weaponPrefData.blockEffect);}
            if(!isMain)
            { block.GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim , weaponPrefData.sideTexture , 
                                                            weaponPrefData.blockAnim , weaponPrefData.blockEffect);}
        
        block.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
        float chance = Random.Range(0f , 1f);
        // A roll from 0 to 1 is compared against fireChance; for example, fireChance 0.25 ignites
        // only on rolls below 0.25.
        if(weaponPrefData.fireChance > chance)
        {
            block.GetComponentInChildren<FireScript>().InvokeFire(fireData);
        }
    }
   


}
