/*
 * On impact it plays the main effect on the struck block and damages it, then shakes the camera
 * and plays the sound. Every damagePoints neighbour that has a block gets the side effect and
 * damage. Each neighbour also gets separate rolls for fire and for a support effect. Fire and
 * support only go to neighbours, never the centre, and only to blocks with nothing directly above.
 * The projectile then destroys itself, except when the target is missing or already destroyed.
 */
using UnityEngine;

/// <summary>
/// Fire Bomb: explodes on contact, damages the hit block and the blocks at its damage points,
/// plays effects on each tile, and may set them on fire or start a support effect.
/// </summary>
public class InfernoBomb : BulletMove
{
    [SerializeField] private PosToBlock posToblock;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private AudioClip bombSound;
    [SerializeField] private FireData fireData;


    // Called by BulletMove when it hits its target
    protected override void DealDamage()
    {
        if (objToDamage == null)
            return;


        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();

        // Returns without destroying the projectile.
        if (blockHealth.destroyed)
        {
            return;
        }

        Vector3Int position = blockHealth.perfectPos;

        if (blockPositions.Value.Contains(position))
        {
            posToblock.Value[position].GetComponent<BlockEffect>().BombEffect(
                weaponPrefData.mainAnim, weaponPrefData.mainTexture, weaponPrefData.blockAnim,weaponPrefData.blockEffect);
            blockHealth.TakeDamage(weaponPrefData.damage);
            
        }




        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);

        SoundManager.instance.PlaySound(bombSound);


        if (weaponPrefData.damagePoints.Count > 0)
        {

            foreach (Vector3Int point in weaponPrefData.damagePoints)
            {
                Vector3Int pos = position + point;

                if (blockPositions.Value.Contains(pos))
                {
                    posToblock.Value[pos].GetComponent<BlockEffect>().BombEffect(
                        weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    posToblock.Value[pos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                    // The two rolls are independent, so one neighbour can both burn and get
                    // support, for example with fireChance 0.25 and supportChance 0.1.
                    FirePosition(pos);
                    SupportPosition(pos);
                }
            }
        }
        Destroy(gameObject);
    }

    void FirePosition(Vector3Int position)
    {
        bool checkValue = Random.Range(0f, 1f) <= weaponPrefData.fireChance;
        // A block at y+1 means this one is covered and is skipped.
        bool checkPos = blockPositions.Value.Contains(new Vector3Int(position.x,
            position.y + 1, position.z));

        if (!checkValue)
            return;
        if (checkPos)
            return;

        // FireScript is looked up on the block object itself, not on its children.
        posToblock.Value[position].GetComponent<FireScript>().InvokeFire(fireData);
    }

    void SupportPosition(Vector3Int position)
    {
        bool checkValue = Random.Range(0f, 1f) <= weaponPrefData.supportChance;
        bool checkPos = blockPositions.Value.Contains(new Vector3Int(position.x,
            position.y + 1, position.z));

        if (!checkValue)
            return;
        if (checkPos)
            return;

        // A weapon without supportData only ever applies fire.
        if(weaponPrefData.supportData == null)
            return;

        posToblock.Value[position].GetComponent<SupportBlockScript>().StartEffect(weaponPrefData.supportData);

    }
}
