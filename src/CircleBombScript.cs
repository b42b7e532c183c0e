/*
 * A bomb whose damage falls off with distance. It damages the struck block at full strength. It
 * then scans a grid around that block and damages every block inside explodeRadius, scaling the
 * damage by one minus the squared distance over the squared radius. Finally it destroys itself.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class CircleBombScript : BulletMove
{
    [SerializeField]
    PosToBlock posToblock;

    [SerializeField]
    HashIntVector3D blockPositions;

    [SerializeField]
    private AudioClip bombSound;

    protected override void DealDamage()
    {
        if (objToDamage == null)
        {
            return;
        }
        BlockHealth health = objToDamage.GetComponentInChildren<BlockHealth>();

        if (health.destroyed)
        {
            return;
        }

        Vector3Int perfectPos = health.perfectPos;
        health.TakeDamage(weaponPrefData.damage);
        // Cells whose squared distance is at least the squared radius are skipped, so only offsets
        // from -r to r-1 can do damage. A radius of 0 runs no iterations.
        for (int x = -weaponPrefData.explodeRadius; x < weaponPrefData.explodeRadius * 2; x++)
        {
            for (int y = -weaponPrefData.explodeRadius; y < weaponPrefData.explodeRadius * 2; y++)
            {
                for (int z = -weaponPrefData.explodeRadius; z < weaponPrefData.explodeRadius * 2; z++)
                {
                    Vector3Int pos = new Vector3Int(x, y, z);
                    Vector3Int newPos = new Vector3Int(perfectPos.x + x, perfectPos.y + y, perfectPos.z + z);
                    // Example with radius 3 and offset (1,1,0): the squared distance is 2, which
                    // is under 9, so the block takes damage times 7/9. The zero offset is the
                    // struck block, which is hit again here with a factor of 1.
                    float sqrMagnitude = pos.magnitude * pos.magnitude;

                    if(sqrMagnitude >= weaponPrefData.explodeRadius * weaponPrefData.explodeRadius || !blockPositions.Value.Contains(newPos))
                    {
                        continue;
                    }
                    BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage * (1 - sqrMagnitude / (weaponPrefData.explodeRadius * weaponPrefData.explodeRadius)));
                }
            }
        }

        Destroy(gameObject);
    }

}
